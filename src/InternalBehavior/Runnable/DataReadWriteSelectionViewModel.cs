/*
 * Builds a multi-select tree of sender-receiver data elements, grouped under the ports of the
 * component that owns a runnable, and writes the user's checks back as variable accesses.
 * CreateTree sends provided ports to the write list and required ports to the read list. A data
 * element starts checked when one of those accesses already points at the same port and element.
 * UpdateAccessPoints later collects the checked leaves for each direction and makes the access
 * list match them. It finds the port nodes through the first tree element, so CreateTree must have
 * built the tree first.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
  /// <summary>
  /// View model providing equally usable tree elements for read and write
  /// </summary>
  public class DataReadWriteSelectionViewModel : torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog.CustomSelectionViewModel
  {
    /// <summary>
    /// Runnable whose component supplies the ports; it is read only when the tree is built.
    /// </summary>
    private readonly torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IRunnableEntity runnableEntity;
    /// <summary>
    /// Existing read accesses, used to pre-check required-port elements and later rewritten from
    /// the checks under required ports.
    /// </summary>
    private readonly torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors.ICreateableListDescriptor<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IVariableAccess> readAccess;
    /// <summary>
    /// Existing write accesses, the provided-port counterpart of readAccess.
    /// </summary>
    private readonly torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors.ICreateableListDescriptor<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IVariableAccess> writeAccess;

    public DataReadWriteSelectionViewModel(torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IRunnableEntity runnableEntity, torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors.ICreateableListDescriptor<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IVariableAccess> readAccess, torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors.ICreateableListDescriptor<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IVariableAccess> writeAccess)
      : base()
    {
      // Multiple selection lets read and write elements of several ports be checked in one dialog.
      this.FilteredTreeViewModel.SelectionMode = SelectionMode.Multiple;
      this.FilteredTreeViewModel.IsExpanded = true;
      this.ShowPropertyView = false;
      this.runnableEntity = runnableEntity;
      this.readAccess = readAccess;
      this.writeAccess = writeAccess;
    }

    protected override void CreateTree(torneTec.SystemDesk.DomainModel.EntityFoundation.Core.IBaseElement owner)
    {
      var rootNode = new CustomTreeElementViewModel(Properties.Resources.PortElements, null);
      this.FilteredTreeViewModel.Elements.Add(rootNode);

      // Two levels above the runnable must be a software component type, or this direct cast
      // throws.
      var swc = (torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.ISwComponentType)runnableEntity.Owner.Owner;
      CreatePortNodes(swc, rootNode);

      // The root is enabled only when at least one port with data elements was added.
      rootNode.IsEnabled = rootNode.HasChildren; // no children -> disable, but can also be enabled!
      this.FilteredTreeViewModel.IsExpanded = true;  // display all ports and possibly data elements
    }

    /// <summary>
    /// Adds port nodes to the given tree root node
    /// </summary>
    /// <param name="swc">Software component owning the runnable</param>
    /// <param name="rootNode">Tree root node the port nodes should be added to</param>
    private void CreatePortNodes(torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.ISwComponentType swc, CustomTreeElementViewModel rootNode)
    {
      foreach (var port in swc.Ports)
      {
        // write: ports of type PPort using a SR-Interface
        var ppp = port as torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.IPPortPrototype;
        // A port that is not a provided port, or has no provided interface, falls through to the
        // required-port check below.
        if ((ppp != null) && (ppp.ProvidedInterfaceTref.Value != null))
        {
          ISenderReceiverInterface iface = ppp.ProvidedInterfaceTref.Value as ISenderReceiverInterface;
          if (iface != null)
          {
            // this port node would contain no data elements, hence we do not add it
            if (!(iface.DataElements.Count > 0)) continue;

            var portNode = new ReferrableTreeElementViewModel(port);
            rootNode.Children.Add(portNode);
            portNode.Owner = rootNode;

            AddInterfaceElements(iface, portNode, writeAccess);
            // Skips the required-port check, so a port that qualifies here is never also listed
            // for reading.
            continue;
          }
        }

        // read: ports of type RPort using SR-Interface and sort out unused ports
        var rpp = port as torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.IRPortPrototype;
        if ((rpp != null) && (rpp.RequiredInterfaceTref.Value != null))
        {
          ISenderReceiverInterface iface = rpp.RequiredInterfaceTref.Value as ISenderReceiverInterface;
          // Required ports whose interface is not sender-receiver, or has no data elements, get no
          // node.
          if ((iface != null) && (iface.DataElements.Count > 0)) {
            var portNode = new ReferrableTreeElementViewModel(port);
            rootNode.Children.Add(portNode);
            portNode.Owner = rootNode;

            AddInterfaceElements(iface, portNode, readAccess);
          }
        }
      }
    }

    /// <summary>
    /// Adds read/write data elements
    /// </summary>
    /// <param name="iface">SRInterface containing the data elements</param>
    /// <param name="portNode">Port node the data elements should be added to</param>
    /// <param name="access">Cached read/write data access elements</param>
    private static void AddInterfaceElements(ISenderReceiverInterface iface, ReferrableTreeElementViewModel portNode, IEnumerable<IVariableAccess> access)
    {
      foreach (var element in iface.DataElements)
      {
        // The element node's Owner is set to the port node; CreateCacheEntry later uses it to
        // recover the port.
        var elementNode = new ReferrableTreeElementViewModel(element);
        portNode.Children.Add(elementNode);
        elementNode.Owner = portNode;

        // An access matches only if its instance reference is present and points at both this port
        // and this element, so the same element reached through another port stays unchecked.
        if (access.Any(delegate (IVariableAccess item) { return item.AccessedVariable.Value != null && item.AccessedVariable.Value.AutosarVariableIref.Value != null && item.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value == portNode.Element && item.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value == element; }))
        {
          elementNode.IsSelected = true;
          elementNode.SelectMinBranchOfParents(true);
        }
      }
    }

    /// <summary>
    /// Read is handled first, then write; the cache is cleared in between so each list only sees
    /// checks under ports of its own direction.
    /// </summary>
    internal void UpdateAccessPoints()
    {
      var cache = new List<KeyValuePair<IPortPrototype, IARObject>>();
      GatherCheckedElements(cache, FilteredTreeViewModel.Elements.First().Children, false);
      UpdateAccessPoints(cache, readAccess);
      cache.Clear();
      GatherCheckedElements(cache, FilteredTreeViewModel.Elements.First().Children, true);
      UpdateAccessPoints(cache, writeAccess);
    }

    /// <summary>
    /// Makes the access list equal to the checked (port, element) pairs in cache. Example: cache
    /// {(P1,E1),(P1,E2)} and accesses A→(P1,E1), B→(P2,E3), C with no reference. C is deleted, A is
    /// kept and removes (P1,E1) from cache, B is deleted, and one new access is created for
    /// (P1,E2).
    /// </summary>
    protected static void UpdateAccessPoints(List<KeyValuePair<IPortPrototype, IARObject>> cache, ICreateableListDescriptor<IVariableAccess> original)
    {
      // Iterates over a copy so that deleting items does not alter the sequence being walked.
      foreach (var item in new List<IVariableAccess>(original))
      {
        // we need to remove empty entries at this point
        if ((item.AccessedVariable.Value == null) || (item.AccessedVariable.Value.AutosarVariableIref.Value == null))
        {
          item.Delete();
        }
        else
        {
          var wrapper = new KeyValuePair<IPortPrototype, IARObject>(item.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value, item.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value);
          // this element will survive. we do not need to modify it and must not create a new entry for it
          if (cache.Contains(wrapper))
          {
            cache.Remove(wrapper);
          }
          else // we need to remove it from the model
          {
            item.Delete();
          }
        }
      }
      // add new elements
      foreach (var elem in cache)
      {
        // Each pair still left in cache had no surviving access and gets a new access with a fresh
        // accessed variable and instance reference.
        var newAccess = original.AddNew() as IVariableAccess;
        var iref = newAccess.AccessedVariable.SetNew().AutosarVariableIref.SetNew();
        iref.PortPrototypeRef.Set(elem.Key);
        // The pair's value is cast here; GatherCheckedElements only adds elements that are
        // variable data prototypes.
        iref.TargetDataPrototypeRef.Set(elem.Value as IVariableDataPrototype);
        newAccess.TrySetGeneratedShortName();
      }
    }

    /// <summary>
    /// At root level the children are port nodes; the method recurses only into ports of the
    /// requested direction, where the children are data element nodes.
    /// </summary>
    private static void GatherCheckedElements(List<KeyValuePair<IPortPrototype, IARObject>> result, IEnumerable<ITreeElementViewModel> children, bool provided)
    {
      foreach (var child in children)
      {
        var portNode = child as ReferrableTreeElementViewModel;
        if (portNode != null)
        {
          if (provided && (portNode.Element is IPPortPrototype))
          {
            GatherCheckedElements(result, portNode.Children, provided);
          }
          else if (!provided && (portNode.Element is IRPortPrototype))
          {
            GatherCheckedElements(result, portNode.Children, provided);
          }
          else if (portNode.Element is IVariableDataPrototype)
          {
            // TreeElementViewModel.IsSelected is a bool?
            if (portNode.IsSelected.HasValue)
            {
              if (portNode.IsSelected.Value)
              {
                result.Add(CreateCacheEntry(portNode));
              }
            }
          }
        }
      }
    }

    private static KeyValuePair<IPortPrototype, IARObject> CreateCacheEntry(ReferrableTreeElementViewModel node)
    {
      // The port is taken from the Owner that AddInterfaceElements set, so the node must be a data
      // element node placed under a port node.
      return new KeyValuePair<IPortPrototype, IARObject>(((ReferrableTreeElementViewModel)node.Owner).Element as IPortPrototype, node.Element as IARObject);
    }
  }
}
