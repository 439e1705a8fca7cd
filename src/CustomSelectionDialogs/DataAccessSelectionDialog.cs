/*
 * Builds a checkable tree of a runnable's receive ports and their data elements, then writes the
 * checked choices back as the runnable's DataReceivePointByValues. CreateTree lists each R-port
 * whose required interface is a sender-receiver interface with data elements, and puts that
 * interface's data elements under it. Elements that already have a matching receive point start
 * checked. UpdateAccessPoints needs the tree from CreateTree, because it reads Elements.First().
 * It turns the checked nodes into (port, element) pairs, keeps existing points that match a pair,
 * deletes the rest, and creates points for pairs not yet covered.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
  public class DataAccessSelectionDialog : CustomSelectionViewModel
  {
    /// <summary>
    /// The runnable whose receive points mark nodes as checked in CreateTree and are rewritten by
    /// UpdateAccessPoints.
    /// </summary>
    private readonly IRunnableEntity runnableEntity;

    public DataAccessSelectionDialog(IRunnableEntity runnableEntity)
    {
      this.runnableEntity = runnableEntity;
      SelectionMode = SelectionMode.MultiAllSelection;
      IsExpanded = true;
      ShowPropertyView = false;
    }

    protected override void CreateTree(IBaseElement owner)
    {
      CustomTreeElementViewModel root = new CustomTreeElementViewModel(Resources.PortElements);
      Elements.Add(root);

      // Takes the component as the runnable's owner's owner; the cast throws InvalidCastException
      // if that element is not an ISwComponentType.
      ISwComponentType type = (ISwComponentType)runnableEntity.Owner.Owner;
      CreatePortNodes(type, root);

      // The root is disabled when no port qualified, for example on a component that has only
      // provide ports.
      root.IsEnabled = root.HasChildren;
    }

    private void CreatePortNodes(ISwComponentType swc, CustomTreeElementViewModel rootNode)
    {
      foreach (IPortPrototype port in swc.Ports)
      {
        IRPortPrototype rport = port as IRPortPrototype;
        // A port is skipped unless it is an R-port whose required interface is set and is a
        // sender-receiver interface.
        if (rport != null && rport.RequiredInterfaceTref.Value != null && rport.RequiredInterfaceTref.Value is ISenderReceiverInterface)
        {
          ISenderReceiverInterface senderReceiver = (ISenderReceiverInterface)rport.RequiredInterfaceTref.Value;
          // Interfaces without data elements add no node, so every port node has at least one
          // child.
          if (senderReceiver.DataElements.Count > 0)
          {
            ReferrableTreeElementViewModel portNode = new ReferrableTreeElementViewModel((IReferrable)port);
            rootNode.Children.Add(portNode);

            // CreateCacheEntry reads the port from the Owner of a data element node, so each
            // node's Owner must be set here.
            portNode.Owner = rootNode;
            portNode.PropertyChanged += SelectedChangedHandler;

            AddInterfaceElements(senderReceiver, portNode);
          }
        }
      }
    }

    private void AddInterfaceElements(ISenderReceiverInterface iface, ReferrableTreeElementViewModel portNode)
    {
      foreach (IVariableDataPrototype element in iface.DataElements)
      {
        ReferrableTreeElementViewModel cacheEntryNode = new ReferrableTreeElementViewModel(element);
        portNode.Children.Add(cacheEntryNode);

        cacheEntryNode.Owner = portNode;
        // The handler is attached before IsSelected is set below, so checked-at-start elements
        // also reach SelectedTreeElements.
        cacheEntryNode.PropertyChanged += SelectedChangedHandler;

        // An element starts checked when any receive point refers to both this port and this
        // element by ==; points with a missing accessed variable or instance ref are skipped.
        if (runnableEntity.DataReceivePointByValues.Any(item => item.AccessedVariable.Value != null && item.AccessedVariable.Value.AutosarVariableIref.Value != null && item.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value == portNode.Element && item.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value == element))
        {
          cacheEntryNode.IsSelected = true;
          cacheEntryNode.SelectMinBranchOfParents(true);
        }
      }
    }

    internal void UpdateAccessPoints()
    {
      var requestedSelections = new List<KeyValuePair<IRPortPrototype, IVariableDataPrototype>>();
      // Elements.First() is the root from CreateTree, so this throws if the tree was never built.
      GatherCheckedElements(requestedSelections, Elements.First().Children);
      // Loops over a copied list rather than the collection that Delete works on.
      List<IVariableAccess> currentSelection = new List<IVariableAccess>(runnableEntity.DataReceivePointByValues);
      foreach (var item in currentSelection)
      {
        if (item.AccessedVariable.Value == null || item.AccessedVariable.Value.AutosarVariableIref.Value == null)
        {
          // Points with a missing accessed variable or instance ref are always deleted.
          item.Delete();
        }
        else
        {
          var current = new KeyValuePair<IRPortPrototype, IVariableDataPrototype>(
            (IRPortPrototype)item.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value,
            (IVariableDataPrototype)item.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value);

          // A matched pair is removed so it is not created again, and an unmatched point is
          // deleted. For example, with points P1/E1 and P1/E2 and checked pairs P1/E1 and P2/E3:
          // P1/E1 stays, P1/E2 is deleted, and P2/E3 is created below.
          if (requestedSelections.Contains(current))
          {
            requestedSelections.Remove(current);
          }
          else
          {
            item.Delete();
          }
        }
      }

      foreach (var selection in requestedSelections)
      {
        // Creates a new receive point, its accessed variable and its instance ref in one chain;
        // the two refs are filled in next.
        IVariableInAtomicSWCTypeInstanceRef variable = runnableEntity.DataReceivePointByValues.AddNew().AccessedVariable.SetNew().AutosarVariableIref.SetNew();

        variable.PortPrototypeRef.Set(selection.Key);
        variable.TargetDataPrototypeRef.Set(selection.Value);
      }
    }

    /// <summary>
    /// Goes down the tree and stops at checked data element nodes. Every other referrable node is
    /// searched further, and nodes that are not ReferrableTreeElementViewModel are skipped with all
    /// their children, which is why callers pass the root's Children.
    /// </summary>
    internal static void GatherCheckedElements(List<KeyValuePair<IRPortPrototype, IVariableDataPrototype>> result, IEnumerable<ITreeElementViewModel> children)
    {
      foreach (var child in children)
      {
        ReferrableTreeElementViewModel node = child as ReferrableTreeElementViewModel;
        if (node != null)
        {
          if (node.Element is IVariableDataPrototype && node.IsSelected)
          {
            result.Add(CreateCacheEntry(node));
          }
          else
          {
            GatherCheckedElements(result, node.Children);
          }
        }
      }
    }

    private static KeyValuePair<IRPortPrototype, IVariableDataPrototype> CreateCacheEntry(ReferrableTreeElementViewModel node)
    {
      // The port comes from the node's Owner; the cast fails if that Owner is not a referrable
      // node wrapping an R-port.
      return new KeyValuePair<IRPortPrototype, IVariableDataPrototype>((IRPortPrototype)((ReferrableTreeElementViewModel)node.Owner).Element, (IVariableDataPrototype)node.Element);
    }

    /// <summary>
    /// Keeps SelectedTreeElements in line with each node's IsSelected: it adds only once and
    /// ignores other properties and other node types.
    /// </summary>
    protected void SelectedChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
    {
      if (eventArgs.PropertyName == "IsSelected")
      {
        var node = sender as ReferrableTreeElementViewModel;
        if (node != null && node.IsSelected)
        {
          if (!SelectedTreeElements.Contains(node))
          {
            SelectedTreeElements.Add(node);
          }
        }
        else if (node != null && !node.IsSelected && SelectedTreeElements.Contains(node))
        {
          SelectedTreeElements.Remove(node);
        }
      }
    }
  }
}
