using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.PortInterfaces
{
    public class SubElementMappingRowsTests
    {
        [Fact]
        public void MappingRowShowsThePathOfTheElementChosenInsideTheType()
        {
            var type = ElementFactory.Create<IImplementationDataType>();
            type.ShortName.Set("Status");
            IImplementationDataTypeElement record = type.SubElements.AddNew();
            record.ShortName.Set("Wheel");
            record.SubElements.AddNew().ShortName.Set("Speed");
            var prototype = ElementFactory.Create<IFirstDataPrototypeRef>();
            prototype.TypeTref.Set(type);
            ISubElementMapping mapping = ElementFactory.Create<IDataPrototypeMapping>().SubElementMappings.AddNew();
            var row = new SubElementWrapper { Element = mapping };
            Assert.Null(row.FirstElement.EditValue);

            // What the dialog does with the element picked from the type's list (SetFirstMapping).
            mapping.FirstElements.AddNewImplementationDataTypeSubElementRef()
                .SetCompositeElementRef(prototype, type.GetCompositeElementRefs()["Status.Wheel.Speed"]);

            Assert.Equal("Status.Wheel.Speed", row.FirstElement.EditValue);
        }
    }
}
