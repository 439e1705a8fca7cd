/*
 * Checks the mode instance reference selection dialog against one model: an atomic component whose
 * behavior holds one RTE event, plus two R ports. One port is typed by a sender-receiver interface
 * and the other by a mode-switch interface whose mode group offers the modes first and second.
 * Each test builds the dialog on that event and calls BuildTree. It then reads or changes ticks
 * and focus through ModeNode and the Model helpers, and checks what SelectedModeIrefs and
 * CanConfirm report. xUnit creates a new instance for each test, so each test gets its own
 * component.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;
using ModeIrefType = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs.ModeIrefSelectionDialog.ModeIrefType;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    public class ModeIrefSelectionDialogTests
    {
        private readonly IAtomicSwComponentType component = ElementFactory.Create<IAtomicSwComponentType>();
        private readonly IRTEEvent rteEvent;
        private readonly IRPortPrototype port;
        private readonly IModeDeclaration first;
        private readonly IModeDeclaration second;

        public ModeIrefSelectionDialogTests()
        {
            rteEvent = component.InternalBehaviors.AddNew().Events.AddNew();
            var modeSwitch = ElementFactory.Create<IModeSwitchInterface>();
            IModeDeclarationGroup group = ElementFactory.Create<IModeDeclarationGroup>();
            modeSwitch.ModeGroup.SetNew().TypeTref.Set(group);
            first = group.ModeDeclarations.AddNew();
            second = group.ModeDeclarations.AddNew();
            // The sender-receiver port gives the dialog a port without modes, and the first test
            // expects it to be left out of the tree.
            var dataPort = ElementFactory.CreateOwned<IRPortPrototype>(component);
            dataPort.TrySetInterface(ElementFactory.Create<ISenderReceiverInterface>());
            component.Ports.Add(dataPort);
            port = ElementFactory.CreateOwned<IRPortPrototype>(component);
            port.TrySetInterface(modeSwitch);
            component.Ports.Add(port);
        }

        private static ITreeElementViewModel ModeNode(ModeIrefSelectionDialog dialog, IModeDeclaration mode)
        {
            // Walks from the root to its only child, the port node, then down two levels that must
            // each have exactly one child, to the node for the given mode; each Single throws if
            // the tree has any other shape.
            ITreeElementViewModel portNode = dialog.FilteredTreeViewModel.Elements.Single().Children.Single();
            return Model.Node(portNode.Children.Single().Children.Single(), mode);
        }

        [Fact]
        public void DisabledModeIrefsStartFromTheEventsRefsAndFollowTheTicks()
        {
            IRModeInAtomicSwcInstanceRef disabled = rteEvent.DisabledModeIrefs.AddNew();
            disabled.ContextPortRef.Set(port);
            disabled.TargetModeDeclarationRef.Set(second);

            var dialog = new ModeIrefSelectionDialog(rteEvent);
            dialog.BuildTree(null);
            Assert.Equal(new object[] { port }, Model.Elements(dialog.FilteredTreeViewModel.Elements.Single()));
            Assert.Equal(new[] { second }, dialog.SelectedModeIrefs.Select(s => s.ModeDeclaration));
            // The root is null, a partly ticked state, because only second of the two modes starts
            // ticked.
            Assert.Null(dialog.FilteredTreeViewModel.Elements.Single().IsSelected);

            // Swapping the ticks leaves exactly one entry, now for first, still paired with the
            // mode-switch port.
            ModeNode(dialog, first).IsSelected = true;
            ModeNode(dialog, second).IsSelected = false;
            ModeIrefSelection selected = dialog.SelectedModeIrefs.Single();
            Assert.Same(first, selected.ModeDeclaration);
            Assert.Same(port, selected.RPortPrototype);
        }

        [Fact]
        public void ModeIrefsFocusTheGivenModeAndSelectWhatIsFocused()
        {
            var dialog = new ModeIrefSelectionDialog(rteEvent, ModeIrefType.ModeIrefs, port, second);
            dialog.BuildTree(null);
            Assert.Same(ModeNode(dialog, second), dialog.FilteredTreeViewModel.FocusedElement);
            Assert.Equal(new[] { second }, dialog.SelectedModeIrefs.Select(s => s.ModeDeclaration));
            // The focused mode counts as selected, yet CanConfirm is expected to stay false while
            // that mode is the one the dialog was given.
            Assert.False(dialog.CanConfirm);

            // Moving the focus off the modes to their owner node empties the selection, and
            // selecting the other mode then allows confirming.
            dialog.FilteredTreeViewModel.FocusedElement = ModeNode(dialog, first).Owner;
            Assert.Empty(dialog.SelectedModeIrefs);
            dialog.FilteredTreeViewModel.SelectedTreeElements.Add(ModeNode(dialog, first));
            Assert.True(dialog.CanConfirm);
        }
    }
}
