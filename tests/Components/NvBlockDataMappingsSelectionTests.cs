using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;
using Role = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent.NvBlockDataMappingsSelectionDialog.NvDataMappingRole;

namespace SoftwareSystems.Tests.Components
{
    public class NvBlockDataMappingsSelectionTests
    {
        private static IAutosarVariableRef RefTo(IPortPrototype port)
        {
            var mapping = ElementFactory.Create<INvBlockDataMapping>();
            IAutosarVariableRef variable = mapping.ReadNvData.SetNew();
            var iref = variable.AutosarVariableIref.SetNew();
            iref.PortPrototypeRef.Set(port);
            iref.TargetDataPrototypeRef.Set(ElementFactory.Create<IVariableDataPrototype>());
            return variable;
        }

        [Fact]
        public void EachRoleNeedsItsPortKindAndACompleteReference()
        {
            Assert.False(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IPPortPrototype>()), Role.ReadNvData));
            Assert.False(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IRPortPrototype>()), Role.WrittenNvData));
            Assert.False(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IPRPortPrototype>()), Role.WrittenReadNvData));

            Assert.True(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IRPortPrototype>()), Role.ReadNvData));
            Assert.True(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IPPortPrototype>()), Role.WrittenReadNvData));
            Assert.True(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(null), Role.ReadNvData));
            Assert.True(NvBlockDataMappingsSelectionDialog.IsInvalid(ElementFactory.Create<IAutosarVariableRef>(), Role.ReadNvData));
        }

        [Fact]
        public void ClearInvalidDeletesAnInvalidReferenceAndStripsAValidOneToItsPortAndData()
        {
            IAutosarVariableRef invalid = RefTo(ElementFactory.Create<IRPortPrototype>());
            var owner = (INvBlockDataMapping)invalid.Owner;
            Assert.True(NvBlockDataMappingsSelectionDialog.ClearInvalid(invalid, Role.ReadNvData));
            Assert.Null(owner.ReadNvData.Value);

            IAutosarVariableRef valid = RefTo(ElementFactory.Create<IPPortPrototype>());
            valid.LocalVariableRef.Set(ElementFactory.Create<IVariableDataPrototype>());
            valid.AutosarVariableInImplDatatype.SetNew();
            Assert.False(NvBlockDataMappingsSelectionDialog.ClearInvalid(valid, Role.ReadNvData));
            Assert.Null(valid.LocalVariableRef.Value);
            Assert.Null(valid.AutosarVariableInImplDatatype.Value);
            Assert.NotNull(valid.AutosarVariableIref.Value.PortPrototypeRef.Value);
        }
    }
}
