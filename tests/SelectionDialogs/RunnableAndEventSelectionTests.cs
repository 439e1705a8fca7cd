/*
 * Checks the runnable, RTE event, trigger and asynchronous server call dialogs on one internal
 * behavior that starts with two runnables, runnable and other. Each test adds events, wait points
 * or result points that tie events to one runnable or the other, then builds the dialog's tree. It
 * checks which nodes are listed, enabled and ticked, and what the dialog reports as selected or
 * confirmable after ticks and focus change.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    public class RunnableAndEventSelectionTests
    {
        private readonly ISwcInternalBehavior behavior = ElementFactory.Create<ISwcInternalBehavior>();
        private readonly IRunnableEntity runnable;
        private readonly IRunnableEntity other;

        public RunnableAndEventSelectionTests()
        {
            // Having two runnables lets the tests tell events tied to the dialog's runnable apart
            // from events tied to the other.
            runnable = behavior.Runnables.AddNew();
            other = behavior.Runnables.AddNew();
        }

        [Fact]
        public void RunnableDialogStartsWithAllRunnablesTickedOnlyInMultipleMode()
        {
            // Without a selection mode the dialog starts with every runnable ticked; in single
            // mode nothing is ticked until a runnable is picked.
            var multiple = new RunnableSelectionDialog(behavior);
            multiple.BuildTree(null);
            var root = (ReferrableTreeElementViewModel)multiple.FilteredTreeViewModel.Elements.Single();
            Assert.Same(behavior, root.Element);
            Assert.Equal(new object[] { runnable, other }, Model.Elements(root));
            Assert.Equal(new IBaseElement[] { runnable, other }, multiple.GetSelectedElements());

            var single = new RunnableSelectionDialog(behavior, SelectionMode.Single);
            single.BuildTree(null);
            ITreeElementViewModel otherNode = Model.Node(single.FilteredTreeViewModel.Elements.Single(), other);
            Assert.Null(single.GetSelectedElement());
            otherNode.IsSelected = true;
            Assert.Same(other, single.GetSelectedElement());
            otherNode.IsSelected = false;
            Assert.Null(single.GetSelectedElement());
        }

        [Fact]
        public void RteEventDialogShowsTheAskedTypesAndLocksEventsInUse()
        {
            var free = ElementFactory.Create<IAsynchronousServerCallReturnsEvent>();
            var waited = ElementFactory.Create<IAsynchronousServerCallReturnsEvent>();
            var starting = ElementFactory.Create<IAsynchronousServerCallReturnsEvent>();
            // This event is created through AddNew rather than as the requested type, and it is
            // expected to be missing from the list.
            IRTEEvent otherKind = behavior.Events.AddNew();
            behavior.Events.Add(free);
            behavior.Events.Add(waited);
            behavior.Events.Add(starting);
            // waited triggers a wait point of the dialog's runnable and starting starts the other
            // runnable; both are listed but disabled.
            runnable.WaitPoints.AddNew().TriggerRef.Set(waited);
            starting.StartOnEventRef.Set(other);

            var dialog = new RteEventSelectionDialog("Events", runnable, typeof(IAsynchronousServerCallReturnsEvent));
            dialog.BuildTree(null);
            var root = (CustomTreeElementViewModel)dialog.FilteredTreeViewModel.Elements.Single();
            Assert.Equal("Events", root.Text);
            Assert.Equal(new object[] { free, waited, starting }, Model.Elements(root));
            Assert.Equal(new[] { true, false, false }, root.Children.Select(node => node.IsEnabled));

            ITreeElementViewModel waitedNode = Model.Node(root, waited);
            waitedNode.IsSelected = true;
            dialog.FilteredTreeViewModel.FocusedElement = waitedNode;
            // A ticked event that is disabled cannot be confirmed.
            Assert.False(dialog.CanConfirm);

            waitedNode.IsSelected = false;
            Model.Node(root, free).IsSelected = true;
            Assert.True(dialog.CanConfirm);
            Assert.Same(free, dialog.GetSelectedRteEvent());
        }

        [Fact]
        public void TriggerDialogTicksTheRunnablesStartEventsAndLocksTheOthers()
        {
            IRTEEvent mine = behavior.Events.AddNew();
            IRTEEvent others = behavior.Events.AddNew();
            IRTEEvent waited = behavior.Events.AddNew();
            IRTEEvent free = behavior.Events.AddNew();
            // mine starts the dialog's runnable, others starts the other runnable, waited triggers
            // a wait point of the other runnable, and free is tied to nothing.
            mine.StartOnEventRef.Set(runnable);
            others.StartOnEventRef.Set(other);
            other.WaitPoints.AddNew().TriggerRef.Set(waited);

            var dialog = new TriggerSelectionDialog("Events", runnable);
            dialog.BuildTree(null);
            ITreeElementViewModel root = dialog.FilteredTreeViewModel.Elements.Single();
            // Only mine and free are enabled; others and waited are locked.
            Assert.Equal(new[] { true, false, false, true }, root.Children.Select(node => node.IsEnabled));
            // Both start events show as ticked and the root is mixed, yet only mine, which starts
            // the dialog's runnable, counts as selected.
            Assert.Equal(new bool?[] { true, true, false, false }, root.Children.Select(node => node.IsSelected));
            Assert.Null(root.IsSelected);
            Assert.Equal(new[] { mine }, dialog.GetSelectedElements());

            Model.Node(root, free).IsSelected = true;
            // The root is expected to be fully ticked once free is ticked, even though the
            // disabled waited node stays unticked.
            Assert.True(root.IsSelected);
            Assert.Equal(new[] { mine, free }, dialog.GetSelectedElements());
        }

        [Fact]
        public void ServerCallDialogsListOnlyWhatCanBePicked()
        {
            IAsynchronousServerCallResultPoint first = runnable.AsynchronousServerCallResultPoints.AddNew();
            IAsynchronousServerCallResultPoint second = runnable.AsynchronousServerCallResultPoints.AddNew();
            // Only runnable has result points, so the root has a single runnable node; second is
            // the point given to the dialog and it gets the focus.
            var resultPoints = new AsynchronousServerCallResultPointDialog(behavior, second);
            resultPoints.BuildTree(null);
            ITreeElementViewModel runnableNode = resultPoints.FilteredTreeViewModel.Elements.Single().Children.Single();
            Assert.Same(Model.Node(runnableNode, second), resultPoints.FilteredTreeViewModel.FocusedElement);
            // Neither the given point nor the runnable node allows confirming; selecting the other
            // point, first, does.
            Assert.False(resultPoints.CanConfirm);
            resultPoints.FilteredTreeViewModel.SelectedTreeElements.Add(runnableNode);
            Assert.False(resultPoints.CanConfirm);
            resultPoints.FilteredTreeViewModel.SelectedTreeElements.Add(Model.Node(runnableNode, first));
            Assert.True(resultPoints.CanConfirm);

            var bound = ElementFactory.Create<IAsynchronousServerCallReturnsEvent>();
            var unbound = ElementFactory.Create<IAsynchronousServerCallReturnsEvent>();
            bound.EventSourceRef.Set(first);
            behavior.Events.Add(bound);
            behavior.Events.Add(unbound);
            // An event created through AddNew, which is expected to be left out of both lists.
            behavior.Events.AddNew();
            var all = new AsynchronousServerCallReturnsEventDialog(behavior);
            all.BuildTree(null);
            Assert.Equal(new object[] { bound, unbound }, Model.Elements(all.FilteredTreeViewModel.Elements.Single()));
            // Passing false keeps only events without an event source, so bound, which points at
            // first, is dropped.
            var unboundOnly = new AsynchronousServerCallReturnsEventDialog(behavior, false);
            unboundOnly.BuildTree(null);
            Assert.Equal(new object[] { unbound }, Model.Elements(unboundOnly.FilteredTreeViewModel.Elements.Single()));
        }
    }
}
