using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.Components
{
    public class NvBlockDataMappingTests
    {
        private static T Port<T>(string name, params string[] nvData) where T : class, IPortPrototype
        {
            var port = ElementFactory.Create<T>();
            port.ShortName.Set(name);
            var nvDataInterface = ElementFactory.Create<INvDataInterface>();
            foreach (string data in nvData)
            {
                nvDataInterface.NvDatas.AddNew().ShortName.Set(data);
            }

            port.TrySetInterface(nvDataInterface);
            return port;
        }

        private static void Map(ICreateablePropertyDescriptor<IAutosarVariableRef> role, IPortPrototype port, string data)
        {
            var iref = role.SetNew().AutosarVariableIref.SetNew();
            iref.PortPrototypeRef.Set(port);
            iref.TargetDataPrototypeRef.Set(((INvDataInterface)port.GetInterface()).NvDatas.Single(nvData => nvData.ShortName.Value == data));
        }

        [Fact]
        public void MappingRowNamesItsAccessAndThePortDataOfEachRole()
        {
            INvBlockDataMapping mapping = ElementFactory.Create<INvBlockDescriptor>().NvBlockDataMappings.AddNew();
            var row = new NvBlockDataMappingWrapper { Element = mapping };
            Assert.Equal(string.Empty, row.AccessType);
            Assert.Equal(string.Empty, row.PortAndDataElement);

            Map(mapping.ReadNvData, Port<IPPortPrototype>("Out", "Speed"), "Speed");
            Assert.Equal("Read", row.AccessType);
            Assert.Equal("Out.Speed", row.PortAndDataElement);

            Map(mapping.WrittenNvData, Port<IRPortPrototype>("In", "Count"), "Count");
            Assert.Equal("Written/Read", row.AccessType);
            Assert.Equal("Out.Speed(r), In.Count(w)", row.PortAndDataElement);
        }

        [Fact]
        public void ApplyingTheSelectionKeepsCheckedMappingsAndDeletesAnUncheckedOne()
        {
            var component = ElementFactory.Create<ISwComponentType>();
            IPPortPrototype port = Port<IPPortPrototype>("Out", "Speed", "Count");
            component.Ports.Add(port);
            var descriptor = ElementFactory.CreateOwned<INvBlockDescriptor>(component);
            INvBlockDataMapping speed = descriptor.NvBlockDataMappings.AddNew();
            Map(speed.ReadNvData, port, "Speed");
            Map(descriptor.NvBlockDataMappings.AddNew().ReadNvData, port, "Count");

            var dialog = new NvBlockDataMappingsSelectionDialog(descriptor);
            dialog.BuildTree(null);
            var portNode = (ReferrableTreeElementViewModel)((ReferrableTreeElementViewModel)dialog.FilteredTreeViewModel.Elements.Single()).Children.Single();
            portNode.Children.OfType<ReferrableTreeElementViewModel>().Single(node => ((IReferrable)node.Element).ShortName.Value == "Count").IsSelected = false;
            dialog.ApplyData();

            Assert.Same(speed, descriptor.NvBlockDataMappings.Single());
            Assert.NotNull(speed.ReadNvData.Value);
        }
    }
}
