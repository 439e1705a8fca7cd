/*
 * Adjusts the base dialog's tree so that event nodes show which runnable they start. CreateTree
 * lets the base class fill Elements, then IterateChildren walks every root depth-first. It
 * disables events bound to another runnable and preselects events already bound to the calling
 * runnable.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    /// <summary>
    /// View Model of the custom Parameter selection dialog.
    /// </summary>
    public class ParameterSelectionViewModel : ComplexSelectionViewModel
    {
        #region Methods

        /// <inheritdoc />
        protected override void CreateTree<TInterface>(IBaseElement owner)
        {
            // The base call must run first, because Elements is only walked once it has been
            // filled for the owner.
            base.CreateTree<TInterface>(owner);
            foreach (var treeElementViewModel in Elements)
            {
                IterateChildren(treeElementViewModel);
            }
        }

        private void IterateChildren(ITreeElementViewModel treeElementViewModel)
        {
            // Non-referrable nodes skip the checks, but their children are still visited at the
            // end.
            var referrableTreeElementViewModel = treeElementViewModel as ReferrableTreeElementViewModel;

            if (referrableTreeElementViewModel != null)
            {
                var rteEvent = referrableTreeElementViewModel.Element as IRTEEvent;

                if (rteEvent != null)
                {
                    // When the caller is not a RunnableViewModel, no node is changed and only the
                    // recursion runs.
                    var runnableView = CallerViewModel as RunnableViewModel;

                    if (runnableView != null)
                    {
                        // If the runnable is triggered by an event, only elements that are already referenced are selectable
                        if (rteEvent.StartOnEventRef.Value != null && rteEvent.StartOnEventRef.Value != runnableView.Element)
                        {
                            // Example: while runnable B is being edited, an event that starts
                            // runnable A is greyed out.
                            treeElementViewModel.IsEnabled = false;
                        }
                        // Else the triggered runnable element, which is the caller, should be selected
                        else if (rteEvent.StartOnEventRef.Value == runnableView.Element)
                        {
                            // An event with no start reference is selected here only if the
                            // caller's element is also null. Otherwise it stays enabled and
                            // unselected.
                            treeElementViewModel.IsSelected = true;
                        }
                    }
                }
            }

            foreach (var child in treeElementViewModel.Children)
            {
                IterateChildren(child);
            }
        }

        #endregion
    }
}
