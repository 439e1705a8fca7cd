/*
 * Builds a single-selection tree with the internal behavior as the root and its asynchronous
 * server call returns events as flat children. When the constructor receives false, only events
 * without an event source reference are listed. A null behavior leaves the dialog unconfigured and
 * the tree empty.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
public class AsynchronousServerCallReturnsEventDialog : CustomSelectionViewModel
{
    private readonly ISwcInternalBehavior element;

    private ReferrableTreeElementViewModel customTreeElement;

    private readonly bool eventSourceRefSet;
        
    public AsynchronousServerCallReturnsEventDialog(ISwcInternalBehavior element, bool eventSourceRefSet = true)
    {
        // For a null element, no fields or tree settings are assigned, and eventSourceRefSet keeps
        // its default of false.
        if (element is not null)
        {
            this.element = element;
            FilteredTreeViewModel.SelectionMode = SelectionMode.Single;
            ShowPropertyView = false;
            FilteredTreeViewModel.IsExpanded = true;
            this.eventSourceRefSet = eventSourceRefSet;
        }
    }
        
    protected override void CreateTree(IBaseElement owner)
    {
        if (element is not null)
        {
            customTreeElement = new ReferrableTreeElementViewModel(element);

            FilteredTreeViewModel.Elements.Add(customTreeElement);
            // With eventSourceRefSet true, every returns event passes the filter. With false, an
            // event is listed only when EventSourceRef.Value is null.
            foreach(var item in element.Events.OfType<IAsynchronousServerCallReturnsEvent>().Where(e => eventSourceRefSet || e.EventSourceRef.Value == null))
            {
                if (item != null)
                {
                    // Each event is attached directly under the root node, so it depends on
                    // customTreeElement having been set just above.
                    var treeItem = CreateAddSubTreeItem(item);
                    treeItem.IsSelected = false;
                }
            }

            FilteredTreeViewModel.IsExpanded = true;
        }
    }

    private ReferrableTreeElementViewModel CreateAddSubTreeItem(IAsynchronousServerCallReturnsEvent returnsEvent)
    {
        var treeItem = new ReferrableTreeElementViewModel(returnsEvent);
        customTreeElement.Children.Add(treeItem);

        return treeItem;
    }
}
