/*
 * Shows a software component's internal behavior, with beneath it each runnable that has internal
 * triggering points and, beneath each runnable, those points, allowing a single selection. A point
 * whose SdId matches preSelectedElement is focused but not selected, and OK is enabled only once a
 * triggering point node is selected.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public class InternalTriggeringPointSelectionDialog : CustomSelectionViewModel
    {
        private readonly ISwcInternalBehavior element;
        private readonly IInternalTriggeringPoint preSelectedElement;
        private ReferrableTreeElementViewModel customTreeElement;

        public InternalTriggeringPointSelectionDialog(ISwcInternalBehavior element, IInternalTriggeringPoint preSelectedElement)
        {
            this.element = element;
            this.preSelectedElement = preSelectedElement;
            FilteredTreeViewModel.SelectionMode = SelectionMode.SingleOnly;
            ShowPropertyView = false;
            FilteredTreeViewModel.IsExpanded = true;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            customTreeElement = new ReferrableTreeElementViewModel(element);
            FilteredTreeViewModel.Elements.Add(customTreeElement);
            ReferrableTreeElementViewModel selectedNode = null;
            // Runnables without triggering points are left out, so no empty branches appear.
            foreach (var runnable in element.Runnables.Where(r => r.InternalTriggeringPoints.Any()))
            {
                var childElement = new ReferrableTreeElementViewModel(runnable);
                customTreeElement.Children.Add(childElement);
                foreach (var internalTriggeringPoint in runnable.InternalTriggeringPoints)
                {
                    var childChildElement = new ReferrableTreeElementViewModel(internalTriggeringPoint);
                    // Every point starts explicitly unselected, including the preselected one.
                    childChildElement.IsSelected = false;
                    if (preSelectedElement != null && preSelectedElement.SdId == internalTriggeringPoint.SdId)
                    {
                        selectedNode = childChildElement;
                    }

                    childElement.Children.Add(childChildElement);
                }
            }
            FilteredTreeViewModel.IsExpanded = true;
            // Focus is set only when the preselected point was found under this behavior.
            if (selectedNode != null)
                FilteredTreeViewModel.FocusedElement = selectedNode;
        }

        /// <summary>
        /// Selecting the behavior or a runnable does not count; the selection must hold a
        /// triggering point node.
        /// </summary>
        protected override bool CanHitOkButton()
        {
            return FilteredTreeViewModel.SelectedTreeElements.OfType<ReferrableTreeElementViewModel>()
                .Any(vm => vm.Element is IInternalTriggeringPoint);
        }
    }
}
