/*
 * Offers a tree with two fixed category nodes: typed per-instance memories, expanded, and
 * per-instance memories, collapsed. Each category lists its elements from the internal behavior. A
 * category with no children is disabled. AddNodes fills each category and moves focus to the node
 * whose element is the preselected one. OK is enabled once GetSelectedElements yields a first
 * element that is not null.
 */
using System.Linq;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using sysDESK = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties.Resources;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
public class RamBlockSelectionDialog : CustomSelectionViewModel
{
    private readonly ISwcInternalBehavior
        internalBehavior;

    private readonly IIdentifiable
        preselected;

    public RamBlockSelectionDialog(ISwcInternalBehavior ib, IIdentifiable preselected)
    {
        internalBehavior = ib;
        this.preselected = preselected;
    }

    protected override void CreateTree(IBaseElement owner)
    {
        // The category node has a text label and no icon. The null is cast so that the constructor
        // overload taking an ImageSource is chosen.
        var ramNode = new CustomTreeElementViewModel(sysDESK.ArTypedPerIstanceMemorys, (ImageSource)null)
        {
            IsExpanded = true
        };
        FilteredTreeViewModel.Elements.Add(ramNode);
        AddNodes(ramNode, internalBehavior.ArTypedPerInstanceMemorys);
        // HasChildren is read after AddNodes has run, so an empty list leaves this category
        // disabled.
        ramNode.IsEnabled = ramNode.HasChildren;

        // This category starts collapsed, unlike the first one.
        var blockNode = new CustomTreeElementViewModel(sysDESK.PerInstanceMemorys, (ImageSource)null)
        {
            IsExpanded = false
        };
        AddNodes(blockNode, internalBehavior.PerInstanceMemorys);
        FilteredTreeViewModel.Elements.Add(blockNode);
        blockNode.IsEnabled = blockNode.HasChildren;
    }

    private void AddNodes(CustomTreeElementViewModel rootNode, System.Collections.Generic.IEnumerable<IIdentifiable> list)
    {
        foreach (var item in list)
        {
            var vm = new ReferrableTreeElementViewModel(item);
            rootNode.Children.Add(vm);
            // Each child records its category node as Owner, in addition to being added to that
            // node's Children.
            vm.Owner = rootNode;
            // This is a reference comparison. If the same element appears in both lists, the node
            // in the second list is focused last and keeps the focus.
            if (item == preselected)
                FilteredTreeViewModel.FocusedElement = vm;
        }
    }

    protected override bool CanHitOkButton()
        => GetSelectedElements()
            .FirstOrDefault() is not null;
}
