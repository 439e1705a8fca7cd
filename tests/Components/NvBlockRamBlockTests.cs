using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.Components
{
    public class NvBlockRamBlockTests
    {
        /// <summary>A new RAM block of the descriptor typed by a structure with one new element, which is returned.</summary>
        private static IImplementationDataTypeElement StructureRamBlock(INvBlockDescriptor descriptor)
        {
            var type = ElementFactory.Create<IImplementationDataType>();
            type.Category.Set("STRUCTURE");
            IImplementationDataTypeElement element = type.SubElements.AddNew();
            descriptor.RamBlock.SetNew().TypeTref.Set(type);
            return element;
        }

        [Fact]
        public void RamBlockColumnNamesTheMappedElementOrLocalVariable()
        {
            var descriptor = ElementFactory.Create<INvBlockDescriptor>();
            INvBlockDataMapping mapping = descriptor.NvBlockDataMappings.AddNew();
            var wrapper = new NvBlockDataMappingWrapper { Element = mapping };
            Assert.Equal(string.Empty, wrapper.RamBlock);
            Assert.False(wrapper.ExistsRAMBlock);

            IImplementationDataTypeElement counter = StructureRamBlock(descriptor);
            counter.ShortName.Set("Counter");
            mapping.NvRamBlockElement.SetNew().AutosarVariableInImplDatatype.SetNew().TargetDataPrototypeRef.Set(counter);
            Assert.Equal("Counter", wrapper.RamBlock);

            var local = ElementFactory.Create<IVariableDataPrototype>();
            local.ShortName.Set("Local");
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
            Assert.False(wrapper.CmdDeleteNvDataMappingRamBlock.CanExecute(null));

            // A new element, named by the model as it is made.
            mapping.NvRamBlockElement.SetNew().AutosarVariableInImplDatatype.SetNew().TargetDataPrototypeRef.Set(StructureRamBlock(descriptor));
            var changed = new List<string>();
            wrapper.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.True(wrapper.CmdDeleteNvDataMappingRamBlock.CanExecute(null));
            wrapper.CmdDeleteNvDataMappingRamBlock.Execute(null);

            Assert.Null(mapping.NvRamBlockElement.Value);
            Assert.Contains(nameof(NvBlockDataMappingWrapper.RamBlock), changed);
        }

        [Fact]
        public void AMappingWithoutRoleShowsTheNoRoleToolTip()
        {
            var wrapper = new NvBlockDataMappingWrapper { Element = ElementFactory.Create<INvBlockDataMapping>() };

            Assert.Equal(Resources.ToolTipNvBlockDataMappingInvalidPortRoleNoRoleDefined, wrapper.WrenchIconToolTip);
        }

        [Fact]
        public void RamBlockSelectionOffersTheStructureElementsFocusesTheMappedOneAndConfirmsOnlyAVariableOrElement()
        {
            var descriptor = ElementFactory.Create<INvBlockDescriptor>();
            IImplementationDataTypeElement counter = StructureRamBlock(descriptor);
            INvBlockDataMapping mapping = descriptor.NvBlockDataMappings.AddNew();
            mapping.NvRamBlockElement.SetNew().AutosarVariableInImplDatatype.SetNew().TargetDataPrototypeRef.Set(counter);

            var dialog = new RamBlockStructureSelectionDialog(mapping);
            dialog.BuildTree(null);

            var root = (ReferrableTreeElementViewModel)dialog.FilteredTreeViewModel.Elements.Single();
            Assert.Same(descriptor, root.Element);
            var variable = (ReferrableTreeElementViewModel)root.Children.Single();
            Assert.Same(descriptor.RamBlock.Value, variable.Element);
            var element = (ReferrableTreeElementViewModel)variable.Children.Single();
            Assert.Same(counter, element.Element);
            Assert.Same(element, dialog.FilteredTreeViewModel.FocusedElement);

            dialog.FilteredTreeViewModel.SelectedTreeElements.Add(root);
            Assert.False(dialog.CanConfirm);
            dialog.FilteredTreeViewModel.SelectedTreeElements.Clear();
            dialog.FilteredTreeViewModel.SelectedTreeElements.Add(element);
            Assert.True(dialog.CanConfirm);
        }
    }
}
