/*
 * Covers the tree dialog that chooses which of its interface's errors an operation may report.
 * OperationWithErrors builds an interface with numbered errors and one operation. Each test wraps
 * that operation in the dialog and calls BuildTree before it reads or ticks nodes. The tree has
 * one root for the interface with one child per error, and UpdateErrorRefs writes the ticks back
 * into the operation's references.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.PortInterfaces
{
    /// <summary>The dialog that picks which errors of its interface an operation may report.</summary>
    public class PossibleErrorRefsSelectionDialogTests
    {
        /// <summary>
        /// Names the errors E0, E1 and so on, and returns the interface through the out parameter
        /// so tests can pick its errors by index.
        /// </summary>
        private static IClientServerOperation OperationWithErrors(int errorCount, out IClientServerInterface iface)
        {
            iface = ElementFactory.Create<IClientServerInterface>();
            for (int i = 0; i < errorCount; i++)
            {
                iface.PossibleErrors.AddNew().ShortName.Set("E" + i);
            }

            return iface.Operations.AddNew();
        }

        [Fact]
        public void OffersTheInterfaceErrorsWithTheReferencedOnesTicked()
        {
            IClientServerOperation operation = OperationWithErrors(2, out IClientServerInterface iface);
            operation.PossibleErrorRefs.Add(iface.PossibleErrors[1]);

            var dialog = new PossibleErrorRefsSelectionDialog(operation);
            dialog.BuildTree(null);

            // The tree holds exactly one top-level element, the interface itself.
            var root = (ReferrableTreeElementViewModel)dialog.FilteredTreeViewModel.Elements.Single();
            Assert.Same(iface, root.Element);
            Assert.True(root.IsEnabled);
            Assert.Equal(iface.PossibleErrors, root.Children.Cast<ReferrableTreeElementViewModel>().Select(node => node.Element));
            // Children follow the order of the interface's errors. With only E1 referenced, the
            // ticks are false then true, which leaves the root in the indeterminate null state.
            Assert.Equal(new bool?[] { false, true }, root.Children.Select(node => node.IsSelected));
            Assert.Null(root.IsSelected);
        }

        [Fact]
        public void DisablesTheRootWhenTheInterfaceHasNoErrors()
        {
            var dialog = new PossibleErrorRefsSelectionDialog(OperationWithErrors(0, out _));
            dialog.BuildTree(null);

            // With no errors to offer, the root node is disabled.
            Assert.False(dialog.FilteredTreeViewModel.Elements.Single().IsEnabled);
        }

        [Fact]
        public void ReplacesTheReferencesByTheTickedErrors()
        {
            IClientServerOperation operation = OperationWithErrors(3, out IClientServerInterface iface);
            operation.PossibleErrorRefs.Add(iface.PossibleErrors[0]);
            var dialog = new PossibleErrorRefsSelectionDialog(operation);
            dialog.BuildTree(null);
            ITreeElementViewModel[] nodes = dialog.FilteredTreeViewModel.Elements.Single().Children.ToArray();

            // The null tick on the second node counts as not ticked, so only E2 is kept; E0 was
            // referenced before and is dropped.
            nodes[0].IsSelected = false;
            nodes[1].IsSelected = null;
            nodes[2].IsSelected = true;
            dialog.UpdateErrorRefs();

            // The whole reference list is replaced, not merged with its old content.
            Assert.Equal(new[] { iface.PossibleErrors[2] }, operation.PossibleErrorRefs);
        }
    }
}
