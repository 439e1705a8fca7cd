/*
 * Checks three dialogs that build trees from an atomic component's ports and behavior: the
 * interface dialog, the COM axis parameter dialog and the port API option dialog. Port creates
 * each port owned by the component, adds it to the component's ports and types it with an
 * interface. Each test checks which nodes the tree keeps and which start ticked from the
 * preselection or the model. It also checks what the selection getters return after the ticks
 * change.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.PortAPIOptionSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    public class PortTreeSelectionTests
    {
        private static T Port<T>(IAtomicSwComponentType component, IPortInterface portInterface) where T : class, IPortPrototype
        {
            // The port is returned so tests can preselect it or find its node.
            T port = ElementFactory.CreateOwned<T>(component);
            component.Ports.Add(port);
            port.TrySetInterface(portInterface);
            return port;
        }

        [Fact]
        public void InterfaceDialogPrunesEmptyBranchesAndPreselectsByPortAndElement()
        {
            var senderReceiver = ElementFactory.Create<ISenderReceiverInterface>();
            IVariableDataPrototype element = senderReceiver.DataElements.AddNew();
            var component = ElementFactory.Create<IAtomicSwComponentType>();
            // This port's interface has no data elements, and its branch is expected to be pruned
            // so that the root lists only the other port.
            Port<IRPortPrototype>(component, ElementFactory.Create<ISenderReceiverInterface>());
            var port = Port<IRPortPrototype>(component, senderReceiver);
            var preselection = new List<PortElementAssociation> { new PortElementAssociation(port, element) };

            var dialog = new InterfaceSelectionDialog("Ports", e => true, preselection,
                typeof(IRPortPrototype), typeof(ISenderReceiverInterface), typeof(IVariableDataPrototype));
            dialog.BuildTree(component);

            ITreeElementViewModel root = dialog.FilteredTreeViewModel.Elements.Single();
            Assert.Equal(new object[] { port }, Model.Elements(root));
            // The path from the root runs through the port node, then the interface node, then the
            // data element node.
            ITreeElementViewModel elementNode = Model.Node(Model.Node(Model.Node(root, port), senderReceiver), element);
            Assert.True(elementNode.IsSelected);
            Assert.Same(element, dialog.GetSelectedElementsWithPortAssosiation().Single().Element);
            // Nothing counts as removed while the preselected element is still ticked; once it is
            // unticked, it is reported as removed.
            Assert.Empty(dialog.GetRemovedElementsWithPortAssosiation());

            elementNode.IsSelected = false;
            Assert.Same(element, dialog.GetRemovedElementsWithPortAssosiation().Single().Element);
        }

        [Fact]
        public void ComAxisDialogOffersOnlyComAxisParametersAndSelectsThePreselectedInstance()
        {
            var component = ElementFactory.Create<IAtomicSwComponentType>();
            ISwcInternalBehavior behavior = component.InternalBehaviors.AddNew();
            var axisType = ElementFactory.Create<IApplicationPrimitiveDataType>();
            // Only data typed by this COM_AXIS type is expected to be offered; the second constant
            // memory and the sender-receiver port are the counter cases.
            axisType.Category.Set("COM_AXIS");
            IParameterDataPrototype constant = behavior.ConstantMemorys.AddNew();
            constant.TypeTref.Set(axisType);
            behavior.ConstantMemorys.AddNew().TypeTref.Set(ElementFactory.Create<IApplicationPrimitiveDataType>());
            IParameterDataPrototype shared = behavior.SharedParameters.AddNew();
            shared.TypeTref.Set(axisType);
            var parameterInterface = ElementFactory.Create<IParameterInterface>();
            IParameterDataPrototype portParameter = parameterInterface.Parameters.AddNew();
            portParameter.TypeTref.Set(axisType);
            var port = Port<IRPortPrototype>(component, parameterInterface);
            Port<IRPortPrototype>(component, ElementFactory.Create<ISenderReceiverInterface>());

            // The preselected instance pairs the port with its parameter, and the dialog reports
            // that pair back as its selection.
            var dialog = new ComAxisParameterSelectionDialog(behavior, new ParameterInstance(port, portParameter));
            dialog.BuildTree(null);

            // Folder 0 holds the COM axis constant memory, folder 1 is empty, folder 2 holds the
            // parameter port and folder 3 the shared parameter; the sender-receiver port and the
            // parameter of the other type appear nowhere.
            var folders = dialog.FilteredTreeViewModel.Elements;
            Assert.Equal(new object[] { constant }, Model.Elements(folders[0]));
            Assert.Empty(folders[1].Children);
            Assert.Equal(new object[] { shared }, Model.Elements(folders[3]));
            Assert.Equal(new object[] { port }, Model.Elements(folders[2]));
            ParameterInstance? selected = dialog.GetSelectedParameterInstance();
            // Value throws when no instance is selected, so these lines also check that one is.
            Assert.Same(port, selected.Value.Port);
            Assert.Same(portParameter, selected.Value.Parameter);
            Assert.True(dialog.CanConfirm);
        }

        [Fact]
        public void PortApiOptionDialogTicksThePortsThatHaveAnOption()
        {
            var component = ElementFactory.Create<IAtomicSwComponentType>();
            ISwcInternalBehavior behavior = component.InternalBehaviors.AddNew();
            var withoutOption = Port<IPPortPrototype>(component, ElementFactory.Create<ISenderReceiverInterface>());
            // This P port is created without an interface and not through Port, and the tree is
            // expected to leave it out.
            component.Ports.Add(ElementFactory.Create<IPPortPrototype>());
            var withOption = Port<IPPortPrototype>(component, ElementFactory.Create<ISenderReceiverInterface>());
            behavior.PortApiOptions.AddNew().PortRef.Set((IPortRef)withOption);
            // An option without a port reference, which ticks no port.
            behavior.PortApiOptions.AddNew();

            var dialog = new PortApiOptionSelectionDialog(behavior);
            dialog.BuildTree(null);

            ITreeElementViewModel root = dialog.FilteredTreeViewModel.Elements.Single();
            // Both typed ports are listed in order, but only the one named by an option starts
            // ticked.
            Assert.Equal(new object[] { withoutOption, withOption }, Model.Elements(root));
            Assert.Equal(new IBaseElement[] { withOption }, dialog.GetSelectedElements());
            // Swapping the ticks swaps what GetSelectedElements returns.
            Model.Node(root, withoutOption).IsSelected = true;
            Model.Node(root, withOption).IsSelected = false;
            Assert.Equal(new IBaseElement[] { withoutOption }, dialog.GetSelectedElements());
        }
    }
}
