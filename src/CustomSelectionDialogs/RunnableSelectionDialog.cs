/*
 * Shows the runnables of one internal behaviour as children of a root node that wraps that
 * behaviour, and by default lets the user pick several of them. The constructors store the
 * behaviour and the selection mode. CreateTree later builds the nodes and attaches
 * SelectedChangedHandler to each runnable node, so that SelectedTreeElements follows their
 * IsSelected flags. GetSelectedElements returns every selected element, while GetSelectedElement
 * returns only a runnable held by the first selected node.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class RunnableSelectionDialog : CustomSelectionViewModel
    {
        private ReferrableTreeElementViewModel customTreeElement;
        private readonly ISwcInternalBehavior element;

        public RunnableSelectionDialog(ISwcInternalBehavior element)
        {
            // A null behaviour returns early, leaving the selection mode, the property view and
            // the expansion at their defaults; CreateTree then adds nothing.
            if (element == null)
                return;

            this.element = element;

            this.FilteredTreeViewModel.SelectionMode = SelectionMode.Multiple;
            this.ShowPropertyView = false;

            this.FilteredTreeViewModel.IsExpanded = true;
        }

        /// <summary>
        /// Works like the other constructor but takes the selection mode from the caller, and that
        /// mode also decides in CreateTree whether runnables start selected.
        /// </summary>
        public RunnableSelectionDialog(ISwcInternalBehavior element, SelectionMode selectionMode)
        {
            if (element == null)
                return;

            this.element = element;

            this.FilteredTreeViewModel.SelectionMode = selectionMode;
            this.ShowPropertyView = false;

            this.FilteredTreeViewModel.IsExpanded = true;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            // Each runnable comes from the same Runnables collection that ContainsRunnable
            // searches, so in Multiple mode every runnable starts selected and in any other mode
            // none do. The handler is attached inside CreateAddSubTreeItem before IsSelected is
            // set, so a change notification from that setter reaches SelectedTreeElements.
            if (this.element != null)
            {
                // the top element (container)
                customTreeElement = new ReferrableTreeElementViewModel(this.element);

                // insert into tree
                this.FilteredTreeViewModel.Elements.Add(this.customTreeElement);

                // insert selectable items
                foreach (IRunnableEntity runnableEntity in this.element.Runnables)
                {
                    // create the runnable item node
                    CreateAddSubTreeItem(runnableEntity).IsSelected = this.FilteredTreeViewModel.SelectionMode == SelectionMode.Multiple && ContainsRunnable(runnableEntity);
                }

                // expand the tree
                this.FilteredTreeViewModel.IsExpanded = true;
            }
        }

        private bool ContainsRunnable(IRunnableEntity runnable)
        {
            // Compares references against the behaviour's runnables; the behaviour must be
            // non-null, which CreateTree checks before it calls this.
            return this.element.Runnables.Any(t => t == runnable);
        }

        /// <summary>
        /// Create new element / node for the tree.
        /// </summary>
        private ReferrableTreeElementViewModel CreateAddSubTreeItem(IRunnableEntity runnable)
        {
            // Depends on customTreeElement already existing, so it may only be called from
            // CreateTree after the root node has been created.
            var newNode = new ReferrableTreeElementViewModel(runnable);
            newNode.PropertyChanged += SelectedChangedHandler;
            this.customTreeElement.Children.Add(newNode);

            return newNode;
        }

        protected void SelectedChangedHandler(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                // Keeps SelectedTreeElements in step with each node's IsSelected: true adds the
                // node once, false removes it, and null is ignored.
                if (sender is ReferrableTreeElementViewModel newNode && newNode.IsSelected.HasValue && newNode.IsSelected.Value == true)
                {
                    if (this.FilteredTreeViewModel.SelectedTreeElements.Contains(newNode) == false)
                    {
                        this.FilteredTreeViewModel.SelectedTreeElements.Add(newNode);
                    }
                }
                else if (sender is ReferrableTreeElementViewModel newNode2 && newNode2.IsSelected.HasValue && newNode2.IsSelected.Value == false)
                {
                    if (this.FilteredTreeViewModel.SelectedTreeElements.Contains(newNode2))
                    {
                        this.FilteredTreeViewModel.SelectedTreeElements.Remove(newNode2);
                    }
                }
            }
        }

        /// <summary>
        /// Returns all selected elements from the selection dialog. (in multiple selection mode)
        /// </summary>
        public IEnumerable<IBaseElement> GetSelectedElements()
        {
            var newList = new List<IBaseElement>();
            foreach (var item in this.FilteredTreeViewModel.SelectedTreeElements)
            {
                // Both kinds of node view model add their element to the list and any other kind
                // of node is skipped; a selected root node adds the behaviour itself rather than a
                // runnable.
                if (item is ReferrableTreeElementViewModel viewModel)
                {
                    newList.Add(viewModel.Element);
                }
                else if (item is BaseElementTreeElementViewModel baseElementViewModel)
                {
                    newList.Add(baseElementViewModel.Element);
                }
            }

            return newList;
        }

        /// <summary>
        /// The selected runnable entity.
        /// </summary>
        public IRunnableEntity GetSelectedElement()
        {
            // Looks only at the first selected node: if that is the root node wrapping the
            // behaviour, the result is null even when runnables were selected after it.
            return (this.FilteredTreeViewModel.SelectedTreeElements.Count > 0
                    && this.FilteredTreeViewModel.SelectedTreeElements[0] is ReferrableTreeElementViewModel
                    && ((ReferrableTreeElementViewModel)this.FilteredTreeViewModel.SelectedTreeElements[0]).Element is IRunnableEntity)
                ? (IRunnableEntity)((ReferrableTreeElementViewModel)this.FilteredTreeViewModel.SelectedTreeElements[0]).Element
                : null;
        }
    }
}
