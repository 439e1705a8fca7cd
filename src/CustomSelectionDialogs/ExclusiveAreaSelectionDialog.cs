/*
 * Presents the exclusive areas of a runnable's owning internal behavior as a multi-select tree
 * under one root node, and pre-checks those the runnable already references for the chosen kind.
 * Every node's PropertyChanged goes to SelectedChangedHandler, which keeps SelectedTreeElements in
 * step with the checkboxes and records areas that were unchecked after being selected. After the
 * dialog closes, the caller reads GetSelectedElements for the areas now checked and
 * GetRemovedElements for those to drop from the runnable's references.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    using System;
    using System.Collections.Generic;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
    using SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;

    public class ExclusiveAreaSelectionDialog : CustomSelectionViewModel
    {
        private readonly string rootText;
        /// <summary>
        /// Holds the elements unchecked during this session after being selected; only
        /// SelectedChangedHandler adds or removes entries here.
        /// </summary>
        private List<IBaseElement> removedList;
        readonly IRunnableEntity runnableEntity;
        /// <summary>
        /// Chooses which of the runnable's two reference lists, can-enter or runs-inside, drives
        /// the initial check state.
        /// </summary>
        readonly ExclusiveAreaKind kind;

        public ExclusiveAreaSelectionDialog(string rootText, IRunnableEntity runnableEntity, ExclusiveAreaKind kind)
        {
            this.rootText = rootText;
            this.runnableEntity = runnableEntity;
            this.kind = kind;
            SelectionMode = SelectionMode.MultipleSelection;
            ShowPropertyView = false;
            IsExpanded = true;
            this.removedList = new List<IBaseElement>();
        }

        protected override void CreateTree(IBaseElement owner)
        {
            // The tree is built only when the runnable is owned by an ISwcInternalBehavior;
            // otherwise Elements stays empty and nothing can be selected.
            var internalBehavior = this.runnableEntity.Owner as ISwcInternalBehavior;
            if (internalBehavior != null)
            {
                var topNode = new CustomTreeElementViewModel(this.rootText);
                // The root node is subscribed too, but the handler ignores it because it is not a
                // ReferrableTreeElementViewModel.
                topNode.PropertyChanged += SelectedChangedHandler;
                Elements.Add(topNode);
                foreach (var exArea in internalBehavior.ExclusiveAreas)
                {
                    var tree = new ReferrableTreeElementViewModel(exArea);
                    topNode.Children.Add(tree);
                    // Subscribing before assigning IsSelected lets the pre-selection pass through
                    // the handler, if the assignment raises PropertyChanged, so pre-checked areas
                    // land in SelectedTreeElements.
                    tree.PropertyChanged += SelectedChangedHandler;
                    // With kind CanEnterExclusiveArea, an area listed only in
                    // RunsInsideExclusiveAreaRefs stays unchecked; only the list that matches kind
                    // counts.
                    tree.IsSelected = (kind == ExclusiveAreaKind.CanEnterExclusiveArea &&
                        this.runnableEntity.CanEnterExclusiveAreaRefs.Contains(exArea)) ||
                        (kind == ExclusiveAreaKind.RunInsideExclusiveArea &&
                        this.runnableEntity.RunsInsideExclusiveAreaRefs.Contains(exArea));
                }
                IsExpanded = true;
            }
        }

        protected void SelectedChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                var changedViewModel = sender as ReferrableTreeElementViewModel;
                if (changedViewModel != null && changedViewModel.IsSelected)
                {
                    // Keeps the same node from being added twice when IsSelected is raised again
                    // while already true.
                    if (!SelectedTreeElements.Contains(changedViewModel))
                    {
                        SelectedTreeElements.Add(changedViewModel);
                    }
                    removedList.Remove(changedViewModel.Element);
                }
                else if (changedViewModel != null && !changedViewModel.IsSelected && SelectedTreeElements.Contains(changedViewModel))
                {
                    // A deselected area is recorded in removedList; selecting it again takes it
                    // out, so the caller never sees it in both lists.
                    SelectedTreeElements.Remove(changedViewModel);
                    removedList.Add(changedViewModel.Element);
                }
            }
        }

        /// <summary>
        /// Unwraps the checked nodes to their model elements in selection order; nodes of other
        /// types, such as the root, are skipped.
        /// </summary>
        public IEnumerable<IBaseElement> GetSelectedElements()
        {
            var returnList = new List<IBaseElement>();
            foreach (var selectedTreeElement in SelectedTreeElements)
            {
                if (selectedTreeElement is ReferrableTreeElementViewModel)
                {
                    returnList.Add(((ReferrableTreeElementViewModel)selectedTreeElement).Element);
                }
                else
                {
                    if (selectedTreeElement is BaseElementTreeElementViewModel)
                    {
                        returnList.Add(((BaseElementTreeElementViewModel)selectedTreeElement).Element);
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller also change the
        /// dialog's own record.
        /// </summary>
        public List<IBaseElement> GetRemovedElements()
        {
            return this.removedList;
        }
    }
}
