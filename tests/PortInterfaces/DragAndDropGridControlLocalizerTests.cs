using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using Xunit;

namespace SoftwareSystems.Tests.PortInterfaces
{
    /// <summary>The texts the mapping grids show while an element is dragged onto them.</summary>
    public class DragAndDropGridControlLocalizerTests
    {
        [Fact]
        public void SpeaksOfMappingAndHidesTheConditionTexts()
        {
            var localizer = new DragAndDropGridControlLocalizer();

            Assert.Equal(Resources.DragAndDropGridControlLocalizer_PopulateStringTable_Cannot_map_here_,
                localizer.GetLocalizedString(GridControlStringId.MapCustomConditionCanNotFindSourceField));
            Assert.Equal(Resources.DragAndDropGridControlLocalizer_PopulateStringTable_Create_new_mapping_,
                localizer.GetLocalizedString(GridControlStringId.MapCustomConditionToNewUnboundColumn));
            Assert.Equal(string.Empty, localizer.GetLocalizedString(GridControlStringId.MapCustomConditionIncorrectComparison));
        }
    }
}
