/*
 * Builds a selection tree from the owner's identifiable elements whose types match
 * supportedPathTypes. Each port gets its interface as its only child, and that interface's
 * elements go beneath it, tagged with the port. CreateTree fills the tree through AddChildren,
 * which records port and interface nodes in workingList; CleanUp then prunes those that ended up
 * childless, along with any owners this leaves empty. Elements under an interface are preselected
 * from preselectionList as they are created, and SelectedChangedHandler keeps SelectedTreeElements
 * in step with each node's IsSelected. The two public methods turn that selection into the
 * port/element associations that are selected and those that were removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;

public class InterfaceSelectionDialog : CustomSelectionViewModel
{
    private readonly string rootText;

    /// <summary>
    /// Port/element pairs shown as already selected; also the baseline that
    /// GetRemovedElementsWithPortAssosiation compares the final selection against.
    /// </summary>
    private List<PortElementAssociation> preselectionList;

    /// <summary>
    /// An element gets a node only if its type matches one of these per IsSupportedElement; an
    /// empty array yields an empty tree and a disabled root.
    /// </summary>
    private readonly Type[] supportedPathTypes;

    private Func<IBaseElement, bool> supportedEnpointFunc;
    
    /// <summary>
    /// Port and interface nodes collected during AddChildren, the starting set for CleanUp;
    /// recreated on each CreateTree.
    /// </summary>
    private List<ITreeElementViewModel> workingList;

    public InterfaceSelectionDialog(string rootText, Func<IBaseElement, bool> supportedEnpointFunc,
        List<PortElementAssociation> preselectionList, params Type[] supportedPathTypes)
    {
        this.rootText = rootText;
        this.preselectionList = preselectionList;
        this.supportedPathTypes = supportedPathTypes;
        this.supportedEnpointFunc = supportedEnpointFunc;
        FilteredTreeViewModel.SelectionMode = SelectionMode.Independent;
        FilteredTreeViewModel.IsExpanded = true;
        ShowPropertyView = false;
    }

    protected override void CreateTree(IBaseElement owner)
    {
        var rootNode = new CustomTreeElementViewModel(rootText);
        // Must exist before AddChildren, which appends to it.
        workingList = new List<ITreeElementViewModel>();
        rootNode.PropertyChanged += SelectedChangedHandler;
        FilteredTreeViewModel.Elements.Add(rootNode);
        AddChildren(rootNode, owner, null);
        // Pruning waits until the whole tree is built, so a port is only removed once its
        // interface is known to contribute nothing; a root left with no children is then disabled.
        CleanUp();
        if (!rootNode.HasChildren)
            rootNode.IsEnabled = false;
        FilteredTreeViewModel.IsExpanded = true;
    }

    private void CleanUp()
    {
        ExecuteRecursiveRemovement(workingList);
    }

    /// <summary>
    /// Removes each childless element in the list from its owner, then repeats with the owners that
    /// lost a child, so emptiness climbs upward. For example, a port is listed before its interface
    /// node: on the first pass the port still has a child but the empty interface node is removed,
    /// and on the next pass the port goes too. It stops at nodes without an Owner, or when a pass
    /// removes nothing.
    /// </summary>
    private void ExecuteRecursiveRemovement(List<ITreeElementViewModel> elements)
    {
        var changedElements = new List<ITreeElementViewModel>();
        foreach (var element in elements)
        {
            if (element == null) continue;
            if (element.Children.Count == 0 && element.Owner!=null)
            {
                element.Owner.Children.Remove(element);
                changedElements.Add(element.Owner);
            }
        }
        if (changedElements.Count > 0)
            ExecuteRecursiveRemovement(changedElements);
    }

    /// <summary>
    /// Selects element when a preselection pair has the same element SdId and, if owner is given, a
    /// Port equal to owner by ==. It then updates the parents via SelectMinBranchOfParents from the
    /// siblings' combined state and stops. Every non-matching pair also triggers that parent
    /// update.
    /// </summary>
    private void ExecutePreselectionOperation(ReferrableTreeElementViewModel element, IPortPrototype? owner)
    {
        foreach (var pair in preselectionList)
        {
            if ( owner != null )
            {
                if ( element.Element.SdId == pair.Element.SdId && owner == pair.Port)
                {
                    element.IsSelected = true;
                    element.SelectMinBranchOfParents(GetOwnerSelectionStatus(element));
                    return;
                }
                element.SelectMinBranchOfParents(GetOwnerSelectionStatus(element));
            }
            else
            {
                if (element.Element.SdId == pair.Element.SdId)
                {
                    element.IsSelected = true;
                    element.SelectMinBranchOfParents(GetOwnerSelectionStatus(element));
                    return;
                }
                element.SelectMinBranchOfParents(GetOwnerSelectionStatus(element));
            }
        }
    }

    /// <summary>
    /// Summarises the siblings of element: false if every child of its owner is explicitly false,
    /// true if all are explicitly true, otherwise null. For example, children true and false give
    /// null, and any child with a null IsSelected also gives null; no owner gives null.
    /// </summary>
    private static bool? GetOwnerSelectionStatus(ReferrableTreeElementViewModel element)
    {
        var owner = element.Owner;
        if (owner == null)
            return null;
        if (owner.Children.All(c => c.IsSelected.HasValue && c.IsSelected.Value == false))
            return false;
        if ( owner.Children.All(c => c.IsSelected.HasValue && c.IsSelected.Value == true))
            return true;
        return null;
    }

    /// <summary>
    /// Walks owner.OwnedEntities depth first; portRef stays null until the walk passes through a
    /// port, after which new nodes carry that port so the selection can be reported per port.
    /// </summary>
    private void AddChildren(ITreeElementViewModel rootNode, IBaseElement owner, IPortPrototype? portRef)
    {
        foreach (var childElement in owner.OwnedEntities)
        {
            if (childElement is not IIdentifiable idf)
                continue;
            if (!IsSupportedElement(idf.GetType()))
                continue;
            var childNode = portRef == null ? new ReferrableTreeElementViewModel(idf) : new ReferrableTreeElementViewModelWithPortConnection(idf, portRef);
            rootNode.Children.Add(childNode);
            childNode.Owner = rootNode;
            childNode.PropertyChanged += SelectedChangedHandler;
            if ( portRef != null)
                ExecutePreselectionOperation(childNode, portRef);
            // A port's own owned entities are not walked; instead its interface becomes its child
            // and the interface's contents are walked with this port as portRef.
            if (idf is IPortPrototype port)
            {
                workingList.Add(childNode);
                var iF = port.GetInterface();
                // A port with no interface, or with an interface of unsupported type, stays a leaf
                // and is pruned by CleanUp.
                if (iF == null)
                    continue;
                var iFChildNode = new ReferrableTreeElementViewModel(iF);
                if (!IsSupportedElement(iF.GetType()))
                    continue;
                childNode.Children.Add(iFChildNode);
                iFChildNode.Owner = childNode;
                childNode.PropertyChanged += SelectedChangedHandler;
                workingList.Add(iFChildNode);
                AddChildren(iFChildNode, iF, port);
            }
            else
            {
                AddChildren(childNode, idf, null);
            }
        }
    }

    /// <summary>
    /// True when some listed type equals or derives from type (IsAssignableFrom), or when type is a
    /// base class of a listed type (IsSubclassOf).
    /// </summary>
    private bool IsSupportedElement(Type type)
    {
        var hasFound = false;
        for (var i = 0; i < supportedPathTypes.Length; i++)
        {
            if (supportedPathTypes[i].IsSubclassOf(type) || supportedPathTypes[i].IsAssignableFrom(type))
            {
                hasFound = true;
                break;
            }
        }
        return hasFound;
    }

    /// <summary>
    /// Only selected nodes that carry a port produce an association; ports and interfaces
    /// themselves are skipped.
    /// </summary>
    public List<PortElementAssociation> GetSelectedElementsWithPortAssosiation()
    {
        var returnList = new List<PortElementAssociation>();
        for (var i = 0; i < FilteredTreeViewModel.SelectedTreeElements.Count; i++)
        {
            if (FilteredTreeViewModel.SelectedTreeElements[i] is ReferrableTreeElementViewModelWithPortConnection selElement)
                returnList.Add(new PortElementAssociation(selElement.Port, selElement.Element));
        }
        return returnList;
    }
    
    /// <summary>
    /// Returns the preselected pairs the selection no longer matches. A selected port-tagged node
    /// matches a pair by port SdId when both have a port, and otherwise by element SdId. The pair
    /// is kept (add true) when none of its matching nodes has the same element SdId, so with
    /// nothing selected every preselected pair is returned.
    /// </summary>
    public List<PortElementAssociation> GetRemovedElementsWithPortAssosiation()
    {
        return preselectionList.Select(t => new
        {
            t,
            add = FilteredTreeViewModel.SelectedTreeElements.OfType<ReferrableTreeElementViewModelWithPortConnection>().Where(tmp =>
            {
                if (tmp.Port == null)
                    return tmp.Element.SdId == t.Element.SdId;
                if (t.Port == null)
                    return tmp.Element.SdId == t.Element.SdId;
                return tmp.Port.SdId == t.Port.SdId;

            }).All(tmp => tmp.Element.SdId != t.Element.SdId)
        }).Where(a=>a.add).Select(a=>a.t).ToList();
    }

    /// <summary>
    /// Mirrors IsSelected into SelectedTreeElements: true adds the node once, false removes it, and
    /// null (a partly selected branch) leaves the list unchanged.
    /// </summary>
    protected void SelectedChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
    {
        if ( eventArgs.PropertyName == nameof(ReferrableTreeElementViewModel.IsSelected))
        {
            if (sender is ReferrableTreeElementViewModel vm)
            {
                if (vm.IsSelected != null && vm.IsSelected.Value)
                {
                    if (!FilteredTreeViewModel.SelectedTreeElements.Contains(vm))
                        FilteredTreeViewModel.SelectedTreeElements.Add(vm);
                    return;
                }
            }

            if (sender is ReferrableTreeElementViewModel vMod)
                if (vMod.IsSelected != null && !vMod.IsSelected.Value)
                    if ( FilteredTreeViewModel.SelectedTreeElements.Contains(vMod))
                        FilteredTreeViewModel.SelectedTreeElements.Remove(vMod);
        }
    }
}
