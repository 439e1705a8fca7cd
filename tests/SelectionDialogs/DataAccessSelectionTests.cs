/*
 * Tests the tree dialogs that select data for a runnable's accesses. The constructor builds one
 * component with a behavior and a runnable, and a sender-receiver interface with two data elements
 * that an R port and a PR port share. It also adds a port whose interface is empty and a port with
 * no interface, and the unified dialog leaves both of these out of its port list.
 * UnifiedDataAccessSelectionDialog is built, ticked and written back with UpdateAccessPoints.
 * ExternalReplacementRefViewModel offers static memories and port data elements and reports the
 * port of a selection.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    public class DataAccessSelectionTests
    {
        /// <summary>
        /// xUnit rebuilds these fields for each test, so every test starts from the constructor's
        /// fresh model.
        /// </summary>
        private readonly IAtomicSwComponentType component = ElementFactory.Create<IAtomicSwComponentType>();
        private readonly ISwcInternalBehavior behavior;
        private readonly IRunnableEntity runnable;
        private readonly IVariableDataPrototype first;
        private readonly IVariableDataPrototype second;
        private readonly IRPortPrototype rPort = ElementFactory.Create<IRPortPrototype>();
        private readonly IPRPortPrototype prPort = ElementFactory.Create<IPRPortPrototype>();

        public DataAccessSelectionTests()
        {
            behavior = component.InternalBehaviors.AddNew();
            runnable = behavior.Runnables.AddNew();
            var senderReceiver = ElementFactory.Create<ISenderReceiverInterface>();
            first = senderReceiver.DataElements.AddNew();
            second = senderReceiver.DataElements.AddNew();
            rPort.RequiredInterfaceTref.Set(senderReceiver);
            prPort.ProvidedRequiredInterfaceTref.Set(senderReceiver);
            // This port has an interface without data elements, and the port added after it has no
            // interface; neither is expected in the dialog's port list.
            var emptyInterface = ElementFactory.Create<ISenderReceiverInterface>();
            var emptyPort = ElementFactory.Create<IPPortPrototype>();
            emptyPort.ProvidedInterfaceTref.Set(emptyInterface);
            component.Ports.Add(emptyPort);
            component.Ports.Add(ElementFactory.Create<IRPortPrototype>());
            component.Ports.Add(rPort);
            component.Ports.Add(prPort);
        }

        /// <summary>
        /// The first top-level element holds the ports. The second holds the behavior's explicit
        /// inter-runnable variables and is disabled when there are none.
        /// </summary>
        private ITreeElementViewModel Ports(UnifiedDataAccessSelectionDialog dialog) => dialog.FilteredTreeViewModel.Elements[0];

        [Fact]
        public void UnifiedDialogPreselectsAccessedElementsAndShowsOneWayPrAccessAsPartial()
        {
            // The R port reads the first element; the PR port writes the first element and both
            // sends and receives the second.
            Model.Access(runnable.DataReadAccesss, rPort, first);
            Model.Access(runnable.DataWriteAccesss, prPort, first);
            Model.Access(runnable.DataSendPoints, prPort, second);
            Model.Access(runnable.DataReceivePointByArguments, prPort, second);

            var dialog = new UnifiedDataAccessSelectionDialog(runnable);
            dialog.BuildTree(null);

            Assert.Equal(new object[] { rPort, prPort }, Model.Elements(Ports(dialog)));
            // On the R port only the first element, which is read, is ticked.
            Assert.Equal(new bool?[] { true, false }, Model.Node(Ports(dialog), rPort).Children.Select(node => node.IsSelected));
            // On the PR port the first element is written but not read, a one-way access that
            // shows as the partial null tick; the second is both sent and received and shows fully
            // ticked.
            Assert.Equal(new bool?[] { null, true }, Model.Node(Ports(dialog), prPort).Children.Select(node => node.IsSelected));
            Assert.False(dialog.FilteredTreeViewModel.Elements[1].IsEnabled);
        }

        [Fact]
        public void UnifiedDialogWritesTheTicksBackAsAccesses()
        {
            Model.Access(runnable.DataReadAccesss, rPort, second);
            Model.Access(runnable.DataWriteAccesss, prPort, first);
            IVariableDataPrototype variable = behavior.ExplicitInterRunnableVariables.AddNew();
            var dialog = new UnifiedDataAccessSelectionDialog(runnable);
            dialog.BuildTree(null);

            ITreeElementViewModel rPortNode = Model.Node(Ports(dialog), rPort);
            Model.Node(rPortNode, first).IsSelected = true;
            Model.Node(rPortNode, second).IsSelected = false;
            Model.Node(Model.Node(Ports(dialog), prPort), second).IsSelected = true;
            // Ticking the only variable node asks for a read access to that local variable.
            dialog.FilteredTreeViewModel.Elements[1].Children.Single().IsSelected = true;
            dialog.UpdateAccessPoints();

            // R port: the unticked access is gone, the ticked element is read. PR port: the partial
            // access stays as it was, the ticked element is written and read.
            Assert.Equal(new[] { ((object)prPort, (object)second), (rPort, first) }, Model.Pairs(runnable.DataReadAccesss));
            Assert.Equal(new[] { ((object)prPort, (object)first), (prPort, second) }, Model.Pairs(runnable.DataWriteAccesss));
            // Ticking a non-queued element on the PR port gives a write and a read, not a send
            // point.
            Assert.Empty(runnable.DataSendPoints);
            Assert.Same(variable, runnable.ReadLocalVariables.Single().AccessedVariable.Value.LocalVariableRef.Value);
        }

        [Fact]
        public void UnifiedDialogSendsAndReceivesATickedQueuedElementByArgument()
        {
            // Making the second element queued changes what ticking it creates.
            second.CreateOrGetSwDataDefProps().TrySetSwImplPolicy(SwImplPolicyEnum.QUEUED);
            var dialog = new UnifiedDataAccessSelectionDialog(runnable);
            dialog.BuildTree(null);

            Model.Node(Model.Node(Ports(dialog), prPort), second).IsSelected = true;
            dialog.UpdateAccessPoints();

            // A ticked queued element on the PR port is sent and received by argument, and no
            // write access is made.
            Assert.Equal(new[] { ((object)prPort, (object)second) }, Model.Pairs(runnable.DataSendPoints));
            Assert.Equal(new[] { ((object)prPort, (object)second) }, Model.Pairs(runnable.DataReceivePointByArguments));
            Assert.Empty(runnable.DataWriteAccesss);
        }

        [Fact]
        public void ExternalReplacementTreeOffersMemoriesAndPortDataElements()
        {
            IVariableDataPrototype memory = behavior.StaticMemorys.AddNew();
            // A second behavior with its own memory does not appear among the root's children
            // below.
            component.InternalBehaviors.AddNew().StaticMemorys.AddNew();
            var nvData = ElementFactory.Create<INvDataInterface>();
            IVariableDataPrototype nvElement = nvData.NvDatas.AddNew();
            var nvPort = ElementFactory.Create<IPPortPrototype>();
            nvPort.ProvidedInterfaceTref.Set(nvData);
            component.Ports.Add(nvPort);

            var dialog = new ExternalReplacementRefViewModel(component);
            dialog.BuildTree<IVariableDataPrototype>(null, null);
            var root = (ReferrableTreeElementViewModel)dialog.FilteredTreeViewModel.Elements.Single();
            Assert.Same(component, root.Element);
            // Root children are the memory-holding behavior, then nvPort before rPort and prPort,
            // although nvPort was added last; the empty-interface and interfaceless ports are
            // absent.
            Assert.Equal(new object[] { behavior, nvPort, rPort, prPort }, Model.Elements(root));
            Assert.Equal(new object[] { memory }, Model.Elements(Model.Node(root, behavior)));

            // For a data element selected under a port, the dialog reports that port; for a memory
            // selected under the behavior, it reports null.
            dialog.FilteredTreeViewModel.SelectedTreeElements.Add(Model.Node(Model.Node(root, nvPort), nvElement));
            Assert.Same(nvPort, dialog.GetPortOfSelectedPrototypeRefForVariableDatePrototype());
            dialog.FilteredTreeViewModel.SelectedTreeElements.Clear();
            dialog.FilteredTreeViewModel.SelectedTreeElements.Add(Model.Node(Model.Node(root, behavior), memory));
            Assert.Null(dialog.GetPortOfSelectedPrototypeRefForVariableDatePrototype());
        }
    }
}
