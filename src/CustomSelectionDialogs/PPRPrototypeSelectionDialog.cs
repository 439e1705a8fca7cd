/*
 * Builds a selection tree of P and PR port prototypes and decides when OK may be pressed.
 * CreateTree fills the tree and sets the initial focus, and CanHitOkButton then requires a focused
 * node that wraps a port prototype.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class PPRPrototypeSelectionDialog : CustomSelectionViewModel
    {
        /// <inheritdoc />
        protected override void CreateTree(IBaseElement owner)
        {
            var pPortPrototypes = DialogManager.QueryElements<IPPortPrototype>();
            var portPrototypes = DialogManager.QueryElements<IPRPortPrototype>();
            // Enumerable.Union drops items that compare equal, so a port returned by both queries
            // appears only once in the list handed to CreateTreeByOwner.
            var ports = pPortPrototypes.Union<IPortPrototype>(portPrototypes);
            FilteredTreeViewModel.CreateTreeByOwner(RemoveNonChildElements(ports, owner).ToList());

            // Focus goes to the first already selected node when there is one, otherwise to the
            // first root node. On an empty tree, FirstOrDefault leaves FocusedElement null, and
            // CanHitOkButton rejects that.
            if (FilteredTreeViewModel.SelectedTreeElements != null
                && FilteredTreeViewModel.SelectedTreeElements.Count > 0)
            {
                FilteredTreeViewModel.FocusedElement = FilteredTreeViewModel.SelectedTreeElements.FirstOrDefault();
                return;
            }

            FilteredTreeViewModel.FocusedElement = FilteredTreeViewModel.Elements.FirstOrDefault();
        }

        /// <inheritdoc />
        protected override bool CanHitOkButton()
        {
            if (FilteredTreeViewModel.Elements.Count == 0)
            {
                return false;
            }

            if (FilteredTreeViewModel.FocusedElement == null)
            {
                return false;
            }

            bool hasValidClass = true;

            var treeViewModel = (ReferrableTreeElementViewModel)FilteredTreeViewModel.FocusedElement;
            // Only a port prototype counts as a valid choice, so a focused node that wraps
            // anything else keeps OK disabled.
            if (treeViewModel != null && ((treeViewModel.Element is not IPortPrototype)))
            {
                hasValidClass = false;
            }

            return hasValidClass;
        }
    }
}
