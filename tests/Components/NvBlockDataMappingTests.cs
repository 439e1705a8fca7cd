/*
 * Tests the NV block descriptor dialogs. These are the mapping row wrapper with its access,
 * port-data and RAM block columns and its delete command; the selection dialog that lists ports
 * and NV data as a tree and turns checked nodes into mappings; and the RAM block selection dialog.
 * The helpers build ports with NV data interfaces, map one role of a mapping to a named NV data of
 * a port, and give a descriptor a structure-typed RAM block. IsInvalid and ClearInvalid are static
 * and are called directly with a role. The dialogs need BuildTree before their tree is read, and
 * the selection dialog needs ApplyData before the model changes.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;
using Role = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent.NvBlockDataMappingsSelectionDialog.NvDataMappingRole;

namespace SoftwareSystems.Tests.Components
{
    /// <summary>The NV block descriptor's data mappings: their rows, the selection of mappings and the selection of a mapping's RAM block element.</summary>
    public class NvBlockDataMappingTests
    {
        /// <summary>
        /// Creates a port whose NV data interface has one NV data per given name, in order; it is
        /// used for provided, required and PR ports alike.
        /// </summary>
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

        /// <summary>
        /// Fills the role with a new variable reference whose instance reference points at the port
        /// and at the NV data named data. Single throws if the interface has no such data or more
        /// than one.
        /// </summary>
        private static void Map(ICreateablePropertyDescriptor<IAutosarVariableRef> role, IPortPrototype port, string data)
        {
            var iref = role.SetNew().AutosarVariableIref.SetNew();
            iref.PortPrototypeRef.Set(port);
            iref.TargetDataPrototypeRef.Set(((INvDataInterface)port.GetInterface()).NvDatas.Single(nvData => nvData.ShortName.Value == data));
        }

        /// <summary>
        /// Builds a read reference on a fresh mapping from the port and a new variable data
        /// prototype that is not part of the port's interface. When port is null, the port part
        /// stays empty.
        /// </summary>
        private static IAutosarVariableRef RefTo(IPortPrototype port)
        {
            var mapping = ElementFactory.Create<INvBlockDataMapping>();
            IAutosarVariableRef variable = mapping.ReadNvData.SetNew();
            var iref = variable.AutosarVariableIref.SetNew();
            iref.PortPrototypeRef.Set(port);
            iref.TargetDataPrototypeRef.Set(ElementFactory.Create<IVariableDataPrototype>());
            return variable;
        }

        /// <summary>A new RAM block of the descriptor typed by a structure with one new element, which is returned.</summary>
        private static IImplementationDataTypeElement StructureRamBlock(INvBlockDescriptor descriptor)
        {
            var type = ElementFactory.Create<IImplementationDataType>();
            type.Category.Set("STRUCTURE");
            IImplementationDataTypeElement element = type.SubElements.AddNew();
            // The descriptor gets a new RAM block variable typed by the structure; mappings point
            // at the returned element.
            descriptor.RamBlock.SetNew().TypeTref.Set(type);
            return element;
        }

        [Fact]
        public void MappingRowNamesItsAccessAndThePortDataOfEachRole()
        {
            INvBlockDataMapping mapping = ElementFactory.Create<INvBlockDescriptor>().NvBlockDataMappings.AddNew();
            var row = new NvBlockDataMappingWrapper { Element = mapping };
            // A mapping with no role set shows empty access and port-data columns.
            Assert.Equal(string.Empty, row.AccessType);
            Assert.Equal(string.Empty, row.PortAndDataElement);

            Map(mapping.ReadNvData, Port<IPPortPrototype>("Out", "Speed"), "Speed");
            // With only ReadNvData set, the access reads Read and the column shows port.data with
            // no role marker.
            Assert.Equal("Read", row.AccessType);
            Assert.Equal("Out.Speed", row.PortAndDataElement);

            Map(mapping.WrittenNvData, Port<IRPortPrototype>("In", "Count"), "Count");
            // Adding WrittenNvData makes the access Written/Read and lists each role with its
            // marker, read first: Out.Speed(r), In.Count(w).
            Assert.Equal("Written/Read", row.AccessType);
            Assert.Equal("Out.Speed(r), In.Count(w)", row.PortAndDataElement);
        }

        [Fact]
        public void RamBlockColumnNamesTheMappedElementOrLocalVariable()
        {
            var descriptor = ElementFactory.Create<INvBlockDescriptor>();
            INvBlockDataMapping mapping = descriptor.NvBlockDataMappings.AddNew();
            var wrapper = new NvBlockDataMappingWrapper { Element = mapping };
            // No RAM block element exists yet, so the column is empty and ExistsRAMBlock is false.
            Assert.Equal(string.Empty, wrapper.RamBlock);
            Assert.False(wrapper.ExistsRAMBlock);

            IImplementationDataTypeElement counter = StructureRamBlock(descriptor);
            counter.ShortName.Set("Counter");
            // Mapped through the element of the implementation data type, the column shows the
            // element's name.
            mapping.NvRamBlockElement.SetNew().AutosarVariableInImplDatatype.SetNew().TargetDataPrototypeRef.Set(counter);
            Assert.Equal("Counter", wrapper.RamBlock);

            var local = ElementFactory.Create<IVariableDataPrototype>();
            local.ShortName.Set("Local");
            // A new NvRamBlockElement that names a local variable replaces the previous one, and
            // the column switches to the variable's name.
            mapping.NvRamBlockElement.SetNew().LocalVariableRef.Set(local);
            Assert.Equal("Local", wrapper.RamBlock);
            Assert.True(wrapper.ExistsRAMBlock);
        }

        [Fact]
        public void DeletingTheRamBlockClearsTheMappedElementAndReportsIt()
        {
            var descriptor = ElementFactory.Create<INvBlockDescriptor>();
            INvBlockDataMapping mapping = descriptor.NvBlockDataMappings.AddNew();
            var wrapper = new NvBlockDataMappingWrapper { Element = mapping };
            // The delete command is disabled while nothing is mapped.
            Assert.False(wrapper.CmdDeleteNvDataMappingRamBlock.CanExecute(null));

            // A new element, named by the model as it is made.
            mapping.NvRamBlockElement.SetNew().AutosarVariableInImplDatatype.SetNew().TargetDataPrototypeRef.Set(StructureRamBlock(descriptor));
            var changed = new List<string>();
            wrapper.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.True(wrapper.CmdDeleteNvDataMappingRamBlock.CanExecute(null));
            // Executing the command removes the whole NvRamBlockElement and raises PropertyChanged
            // for RamBlock.
            wrapper.CmdDeleteNvDataMappingRamBlock.Execute(null);

            Assert.Null(mapping.NvRamBlockElement.Value);
            Assert.Contains(nameof(NvBlockDataMappingWrapper.RamBlock), changed);
        }

        [Fact]
        public void AMappingWithoutRoleShowsTheNoRoleToolTip()
        {
            var wrapper = new NvBlockDataMappingWrapper { Element = ElementFactory.Create<INvBlockDataMapping>() };

            // With neither read nor written data set, the wrench icon's tool tip is the resource
            // text for a missing role.
            Assert.Equal(Resources.ToolTipNvBlockDataMappingInvalidPortRoleNoRoleDefined, wrapper.WrenchIconToolTip);
        }

        [Fact]
        public void ApplyingTheSelectionKeepsCheckedMappingsAndDeletesAnUncheckedOne()
        {
            var component = ElementFactory.Create<ISwComponentType>();
            IPPortPrototype port = Port<IPPortPrototype>("Out", "Speed", "Count");
            component.Ports.Add(port);
            // The descriptor is created owned by the component whose port Out carries both NV
            // data; two mappings, Speed and Count, start out mapped.
            var descriptor = ElementFactory.CreateOwned<INvBlockDescriptor>(component);
            INvBlockDataMapping speed = descriptor.NvBlockDataMappings.AddNew();
            Map(speed.ReadNvData, port, "Speed");
            Map(descriptor.NvBlockDataMappings.AddNew().ReadNvData, port, "Count");

            var dialog = new NvBlockDataMappingsSelectionDialog(descriptor);
            // BuildTree must run before the tree is read. Its single root has one child for the
            // port, whose children are the NV data nodes, and the Count node is unchecked there.
            dialog.BuildTree(null);
            var portNode = (ReferrableTreeElementViewModel)((ReferrableTreeElementViewModel)dialog.FilteredTreeViewModel.Elements.Single()).Children.Single();
            portNode.Children.OfType<ReferrableTreeElementViewModel>().Single(node => ((IReferrable)node.Element).ShortName.Value == "Count").IsSelected = false;
            // ApplyData deletes the Count mapping and keeps the same Speed mapping object with its
            // read reference intact.
            dialog.ApplyData();

            Assert.Same(speed, descriptor.NvBlockDataMappings.Single());
            Assert.NotNull(speed.ReadNvData.Value);
        }

        [Fact]
        public void EachRoleNeedsItsPortKindAndACompleteReference()
        {
            // A read needs a provided port, a written role a required port, and a written-read
            // role a PR port.
            Assert.False(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IPPortPrototype>()), Role.ReadNvData));
            Assert.False(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IRPortPrototype>()), Role.WrittenNvData));
            Assert.False(NvBlockDataMappingsSelectionDialog.IsInvalid(RefTo(ElementFactory.Create<IPRPortPrototype>()), Role.WrittenReadNvData));

            // A mismatched port kind, a reference without a port, or a reference with no instance
            // reference at all makes the reference invalid.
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
            // ClearInvalid deletes an invalid reference from its mapping and reports this with
            // true.
            Assert.True(NvBlockDataMappingsSelectionDialog.ClearInvalid(invalid, Role.ReadNvData));
            Assert.Null(owner.ReadNvData.Value);

            IAutosarVariableRef valid = RefTo(ElementFactory.Create<IPPortPrototype>());
            // A valid reference returns false and keeps only its instance reference: the local
            // variable and the implementation type entry are removed.
            valid.LocalVariableRef.Set(ElementFactory.Create<IVariableDataPrototype>());
            valid.AutosarVariableInImplDatatype.SetNew();
            Assert.False(NvBlockDataMappingsSelectionDialog.ClearInvalid(valid, Role.ReadNvData));
            Assert.Null(valid.LocalVariableRef.Value);
            Assert.Null(valid.AutosarVariableInImplDatatype.Value);
            Assert.NotNull(valid.AutosarVariableIref.Value.PortPrototypeRef.Value);
        }

        [Fact]
        public void RamBlockSelectionOffersTheStructureElementsFocusesTheMappedOneAndConfirmsOnlyAVariableOrElement()
        {
            var descriptor = ElementFactory.Create<INvBlockDescriptor>();
            IImplementationDataTypeElement counter = StructureRamBlock(descriptor);
            INvBlockDataMapping mapping = descriptor.NvBlockDataMappings.AddNew();
            mapping.NvRamBlockElement.SetNew().AutosarVariableInImplDatatype.SetNew().TargetDataPrototypeRef.Set(counter);

            // The dialog starts from the mapping. BuildTree nests the descriptor, its RAM block
            // variable and the structure element, and focuses the element the mapping already
            // points at.
            var dialog = new RamBlockStructureSelectionDialog(mapping);
            dialog.BuildTree(null);

            var root = (ReferrableTreeElementViewModel)dialog.FilteredTreeViewModel.Elements.Single();
            Assert.Same(descriptor, root.Element);
            var variable = (ReferrableTreeElementViewModel)root.Children.Single();
            Assert.Same(descriptor.RamBlock.Value, variable.Element);
            var element = (ReferrableTreeElementViewModel)variable.Children.Single();
            Assert.Same(counter, element.Element);
            Assert.Same(element, dialog.FilteredTreeViewModel.FocusedElement);

            // The descriptor root alone cannot confirm; the mapped structure element can.
            dialog.FilteredTreeViewModel.SelectedTreeElements.Add(root);
            Assert.False(dialog.CanConfirm);
            dialog.FilteredTreeViewModel.SelectedTreeElements.Clear();
            dialog.FilteredTreeViewModel.SelectedTreeElements.Add(element);
            Assert.True(dialog.CanConfirm);
        }
    }
}
