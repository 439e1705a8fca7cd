/*
 * Lets the user pick an IRPortPrototype or IPRPortPrototype found under a given owner. CreateTree
 * gathers both kinds of port from the dialog manager, builds the tree grouped by owner and sets an
 * initial focus. CanHitOkButton then checks that focus to decide whether OK can be pressed.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class RPRPrototypeSelectionDialog : CustomSelectionViewModel
    {
        /// <summary>
        /// Reimplemented CreateTree Method. Creates the Tree.
        /// </summary>
        protected override void CreateTree(IBaseElement owner)
        {
            var elements = this.DialogManager.QueryElements<IRPortPrototype>();
            var typeElements = this.DialogManager.QueryElements<IPRPortPrototype>();
            // Union merges both query results as IPortPrototype and drops any element found in
            // both, so a port that matches both interfaces appears only once.
            IEnumerable<IPortPrototype> allElements = elements.Union<IPortPrototype>(typeElements);
            this.FilteredTreeViewModel.CreateTreeByOwner(RemoveNonChildElements(allElements, owner).ToList());

            // Focus goes first to the first node that is already selected; otherwise to the first
            // top-level node, which is null when the tree is empty.
            if (this.FilteredTreeViewModel.SelectedTreeElements is { Count: > 0 })
            {
                this.FilteredTreeViewModel.FocusedElement = this.FilteredTreeViewModel.SelectedTreeElements.FirstOrDefault();
            }
            else
            {
                this.FilteredTreeViewModel.FocusedElement = this.FilteredTreeViewModel.Elements.FirstOrDefault();
            }
        }

        /// <summary>
        /// Reimplemented CanHitOkButton function. Determines whether the Ok-Button can be activated.
        /// </summary>
        /// <returns>True, if the Ok-Button can be activated.</returns>
        protected override bool CanHitOkButton()
        {
            if (this.FilteredTreeViewModel.Elements.Count == 0)
                return false;

            if (this.FilteredTreeViewModel.FocusedElement == null)
                return false;

            // OK is enabled only when the focused node wraps a port prototype; a focused node that
            // wraps any other element keeps it disabled.
            bool result = true;
            var casted = (GuiFoundation.Controls.FilteredTreeControl.ViewModels.ReferrableTreeElementViewModel)this.FilteredTreeViewModel.FocusedElement;

            if (casted?.Element is not IPortPrototype)
                result = false;

            return result;
        }
    }
}
