/*
 * Checks two selection views. The parameter access dialog shows a runnable's parameters under a
 * port tree and memory folders, and the special interface view lists the interfaces under a
 * package that a given port accepts. Both tests build a small model, call BuildTree, and check
 * which nodes are listed, enabled and ticked.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    public class ParameterAndInterfaceSelectionTests
    {
        [Fact]
        public void ParameterAccessDialogTicksTheAccessedParametersAndDisablesEmptyGroups()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            IRunnableEntity runnable = behavior.Runnables.AddNew();
            var accessed = ElementFactory.Create<IParameterDataPrototype>();
            // The per-instance parameters hold the accessed parameter and one that no access
            // names; the runnable's only access refers to the first through LocalParameterRef.
            behavior.PerInstanceParameters.Add(accessed);
            behavior.PerInstanceParameters.AddNew();
            runnable.ParameterAccesss.AddNew().AccessedParameter.SetNew().LocalParameterRef.Set(accessed);

            var dialog = new ParameterAccessSelectionDialog("Ports", runnable, e => true, new System.Collections.Generic.List<PortElementAssociation>(), null);
            dialog.BuildTree(ElementFactory.Create<IIdentifiable>());

            // Top nodes: the (empty) port tree, then shared, instance and constant memories.
            ITreeElementViewModel[] groups = dialog.FilteredTreeViewModel.Elements.Skip(1).ToArray();
            // Only the folder that holds parameters is enabled; the shared and constant folders
            // are empty in this model.
            Assert.Equal(new[] { false, true, false }, groups.Select(group => group.IsEnabled));
            // The accessed parameter starts ticked and the other does not, and only the ticked one
            // is returned as selected.
            Assert.Equal(new bool?[] { true, false }, groups[1].Children.Select(node => node.IsSelected));
            Assert.Same(accessed, dialog.GetSelectedElementsWithPortAssosiation().Single().Element);
        }

        [Fact]
        public void SpecialInterfaceDialogDropsTheInterfacesThePortRejects()
        {
            var package = ElementFactory.Create<IIdentifiable>();
            var senderReceiver = ElementFactory.Create<ISenderReceiverInterface>();
            senderReceiver.Owner = package;
            Host.Start();

            // A new R port is expected to accept the sender-receiver interface owned by the
            // package.
            var accepting = new SpecialInterfaceSelectionViewModel(ElementFactory.Create<IRPortPrototype>());
            accepting.BuildTree<IPortInterface>(package, null);
            Assert.Equal(new object[] { senderReceiver }, Model.Elements(accepting.FilteredTreeViewModel.Elements.Single()));

            // A deleted port is expected to reject that interface, which leaves the root node
            // without children.
            var deletedPort = ElementFactory.Create<IRPortPrototype>();
            deletedPort.Delete();
            var rejecting = new SpecialInterfaceSelectionViewModel(deletedPort);
            rejecting.BuildTree<IPortInterface>(package, null);
            Assert.Empty(rejecting.FilteredTreeViewModel.Elements.Single().Children);
        }
    }
}
