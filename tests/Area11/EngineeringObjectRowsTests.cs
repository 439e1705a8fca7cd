using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Code;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Area11
{
    public class EngineeringObjectRowsTests
    {
        [Fact]
        public void EngineeringObjectRowShowsEmptyTextsForMissingValues()
        {
            var engineeringObject = ElementFactory.Create<IAutosarEngineeringObject>();
            var wrapper = new AutosarEngineeringObjectWrap { Element = engineeringObject };
            Assert.Equal(string.Empty, wrapper.ShortLabel);
            Assert.Equal(string.Empty, wrapper.Category);
            Assert.Equal(string.Empty, wrapper.Domain);

            engineeringObject.ShortLabel.Set("Rte.c");
            engineeringObject.Category.Set("SWSRC");
            engineeringObject.Domain.Set("AUTOSAR");
            Assert.Equal("Rte.c", wrapper.ShortLabel);
            Assert.Equal("SWSRC", wrapper.Category);
            Assert.Equal("AUTOSAR", wrapper.Domain);
        }
    }
}
