/*
 * Builds a single-selection tree in which the internal behavior is the root, each runnable that
 * owns at least one asynchronous server call result point is a child, and those result points are
 * the leaves. CreateTree fills the tree from the fields set in the constructor and moves focus to
 * the leaf matching the preselected point, if there is one. CanHitOkButton enables OK only while a
 * result point is selected, so choosing the root or a runnable is never accepted.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
public class AsynchronousServerCallResultPointDialog : CustomSelectionViewModel
{
    private readonly ISwcInternalBehavior
        element;

    private readonly IAsynchronousServerCallResultPoint
        preSelectedElement;

    private ReferrableTreeElementViewModel
        customTreeElement;
        
    public AsynchronousServerCallResultPointDialog(ISwcInternalBehavior element, IAsynchronousServerCallResultPoint preSelectedElement)
    {
        this.element = element;
        this.preSelectedElement = preSelectedElement;
        FilteredTreeViewModel.SelectionMode = SelectionMode.Single;
        ShowPropertyView = false;
        FilteredTreeViewModel.IsExpanded = true;
    }

    protected override void CreateTree(IBaseElement owner)
    {
        // The root node is kept in a field so that the runnable nodes can be attached beneath it.
        customTreeElement = new ReferrableTreeElementViewModel(element);

        FilteredTreeViewModel.Elements.Add(customTreeElement);

        TreeElementViewModel preSelectVm = null;

        // Runnables with no result points are skipped, so the tree never shows an empty runnable
        // branch.
        foreach (var run in element.Runnables.Where(r => r.AsynchronousServerCallResultPoints.Any()))
        {
            var runVm = new ReferrableTreeElementViewModel(run);
            customTreeElement.Children.Add(runVm);
            foreach (var ap in run.AsynchronousServerCallResultPoints)
            {
                var item = new ReferrableTreeElementViewModel(ap)
                {
                    IsSelected = false
                };
                // Points are matched by SdId rather than by reference. If several points share
                // that SdId, the last one visited gets the focus.
                if (preSelectedElement is not null && ap.SdId == preSelectedElement.SdId)
                    preSelectVm = item;

                runVm.Children.Add(item);
            }
        }

        FilteredTreeViewModel.IsExpanded = true;

        // The leaf is focused but left unselected, because every leaf was created with IsSelected
        // false.
        if (preSelectVm is not null)
            FilteredTreeViewModel.FocusedElement = preSelectVm;
    }

    /// <summary>
    /// The OK button needs the selected node to wrap a result point, not just any referrable
    /// element.
    /// </summary>
    protected override bool CanHitOkButton()
        => FilteredTreeViewModel.SelectedTreeElements.OfType<ReferrableTreeElementViewModel>().Any(vm => vm.Element is IAsynchronousServerCallResultPoint);
}
