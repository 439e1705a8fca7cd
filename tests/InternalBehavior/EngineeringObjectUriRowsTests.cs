using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehavior
{
    public class EngineeringObjectUriRowsTests
    {
        [Fact]
        public void AddingFilesShowsOneRowPerUriOfTheObject()
        {
            var engineeringObject = ElementFactory.Create<IAutosarEngineeringObject>();
            engineeringObject.EngineeringObjectFileUris.Add("Rte.c");
            GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap> uris = null;

            // As the dialog's add action: the chosen files go into the model, and an empty text says there is nothing more to add.
            uris = new GridCollectionViewModel<string, AutosarEngineeringObjectUriElementWrap>(engineeringObject.EngineeringObjectFileUris, null, null, () =>
            {
                engineeringObject.EngineeringObjectFileUris.TryAdd("Rte.h");
                uris.Refresh();
                return string.Empty;
            });
            uris.NewCommand.Execute(null);

            Assert.Equal(new[] { "Rte.c", "Rte.h" }, uris.Select(row => row.Element));
        }
    }
}
