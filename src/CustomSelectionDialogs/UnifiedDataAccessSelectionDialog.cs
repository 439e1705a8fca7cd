/*
 * Builds a multi-select tree for one runnable entity, with roots for data ports, explicit
 * inter-runnable variables and implicit inter-runnable variables. CreateTree fills the tree and
 * preselects every port element or variable the runnable already accesses; UpdateAccessPoints
 * later writes the checked state back into the runnable's access collections. CreateTree must run
 * before UpdateAccessPoints, which reads the three root node fields. Writing back happens in two
 * steps for each access kind. First a cleanup pass deletes existing accesses that are no longer
 * checked and drops still-present ones from the "to add" list. Then whatever remains is created as
 * new accesses.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{ 
    /// <summary>
    /// Dialog view model whose tree nodes wrap port prototypes, data prototypes and inter-runnable
    /// variables. Port element nodes hang under their port node, and port nodes hang under the
    /// ports root.
    /// </summary>
    public class UnifiedDataAccessSelectionDialog : CustomSelectionViewModel 
    {
        /// <summary>
        /// Runnable being edited; its owner and owner's owner are cast to the internal behavior and
        /// the component type when the tree is built.
        /// </summary>
        private readonly IRunnableEntity runnableEntity;

        /// <summary>
        /// Roots kept as fields so UpdateAccessPoints can walk each subtree separately after the
        /// user has changed the selection.
        /// </summary>
        private CustomTreeElementViewModel rootNodePorts;
        private CustomTreeElementViewModel rootNodeExplicitInterrunnable;
        private CustomTreeElementViewModel rootNodeImplicitInterrunnable;

        /// <summary>
        /// Allows several elements to be checked at once, shows the tree expanded and hides the
        /// property panel.
        /// </summary>
        public UnifiedDataAccessSelectionDialog(IRunnableEntity runnableEntity)
        {
            this.runnableEntity = runnableEntity;
            this.FilteredTreeViewModel.SelectionMode = SelectionMode.Multi;
            this.FilteredTreeViewModel.IsExpanded = true;
            this.ShowPropertyView = false;
        }

        /// <summary>
        /// Groups access collections for PR port preselection: SendWrite covers DataWriteAccesss
        /// and DataSendPoints, ReadReceive covers DataReadAccesss and both receive-point
        /// collections.
        /// </summary>
        internal enum AccessDirection
        {
            SendWrite,
            ReadReceive
        }

        /// <summary>
        /// The three roots are added before any children are created. Parent preselection runs only
        /// after all leaves have their own state, so parents reflect the final child states.
        /// </summary>
        protected override void CreateTree(IBaseElement owner)
        {
            rootNodePorts = new CustomTreeElementViewModel(Resources.PortElements);
            rootNodeExplicitInterrunnable = new CustomTreeElementViewModel(Resources.LabelExplicitInterRunnableVariables);
            rootNodeImplicitInterrunnable = new CustomTreeElementViewModel(Resources.LabelImplicitInterRunnableVariables);
            FilteredTreeViewModel.Elements.Add(rootNodePorts);
            FilteredTreeViewModel.Elements.Add(rootNodeExplicitInterrunnable);
            FilteredTreeViewModel.Elements.Add(rootNodeImplicitInterrunnable);

            // Runnable → internal behavior → component type. An owner chain of any other shape
            // throws an InvalidCastException here.
            ISwComponentType swComponentType = (ISwComponentType)runnableEntity.Owner.Owner;
            CreatePortNodes(swComponentType, rootNodePorts);

            ISwcInternalBehavior swcInternalBehavior = (ISwcInternalBehavior)runnableEntity.Owner;
            CreateVariableNodes(swcInternalBehavior.ExplicitInterRunnableVariables, rootNodeExplicitInterrunnable);
            CreateVariableNodes(swcInternalBehavior.ImplicitInterRunnableVariables, rootNodeImplicitInterrunnable);

            // Runs after every leaf has been preselected so that parent nodes show the right
            // checked or indeterminate state.
            PreselectParentElements(FilteredTreeViewModel.Elements);

            // A root with no children is disabled, e.g. a component without sender-receiver or NV
            // data ports gets a greyed ports root.
            rootNodePorts.IsEnabled = rootNodePorts.HasChildren;
            rootNodeImplicitInterrunnable.IsEnabled = rootNodeImplicitInterrunnable.HasChildren;
            rootNodeExplicitInterrunnable.IsEnabled = rootNodeExplicitInterrunnable.HasChildren;
        }

        /// <summary>
        /// Handles P, R and PR ports in that order with the same rule for each. A port gets a node
        /// only if its interface is a sender-receiver interface with at least one data element, or
        /// an NV data interface with at least one NV data. Ports with unset or other interfaces, or
        /// with empty element lists, are left out.
        /// </summary>
        private void CreatePortNodes(ISwComponentType swc, CustomTreeElementViewModel rootNode )
        {
            // Port nodes are created only here, so every port node's Element is a port prototype;
            // GatherCheckedElements and CreateCacheEntry rely on this.
            foreach (var pPortPrototype in swc.Ports.OfType<IPPortPrototype>())
            {
                if (pPortPrototype != null && pPortPrototype.ProvidedInterfaceTref.Value != null)
                {
                    if (pPortPrototype.ProvidedInterfaceTref.Value is ISenderReceiverInterface || pPortPrototype.ProvidedInterfaceTref.Value is INvDataInterface)
                    {
                        var sendReceiveIface = pPortPrototype.ProvidedInterfaceTref.Value as ISenderReceiverInterface;

                        // Each interface type gets its own node, and element nodes are created
                        // under it with their preselection set.
                        if (sendReceiveIface != null && sendReceiveIface.DataElements.Count > 0)
                        {
                            var portNode = new ReferrableTreeElementViewModel(pPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddSenderReceiverInterfaceElements(sendReceiveIface, portNode);
                        }

                        // Checked independently of the sender-receiver case above, with its own
                        // port node.
                        var nvDataIface = pPortPrototype.ProvidedInterfaceTref.Value as INvDataInterface;
                        if (nvDataIface != null && nvDataIface.NvDatas.Count > 0)
                        {
                            var portNode = new ReferrableTreeElementViewModel(pPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddNvDataInterfaceElements(nvDataIface, portNode);
                        }
                    }
                }
            }

            // Same scheme as for P ports, using the required interface reference.
            foreach (var rPortPrototype in swc.Ports.OfType<IRPortPrototype>())
            {
                if (rPortPrototype != null && rPortPrototype.RequiredInterfaceTref.Value != null)
                {
                    if (rPortPrototype.RequiredInterfaceTref.Value is ISenderReceiverInterface || rPortPrototype.RequiredInterfaceTref.Value is INvDataInterface)
                    {
                        var sendReceiveIface = rPortPrototype.RequiredInterfaceTref.Value as ISenderReceiverInterface;

                        if (sendReceiveIface != null && sendReceiveIface.DataElements.Count > 0)
                        {
                            var portNode = new ReferrableTreeElementViewModel(rPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddSenderReceiverInterfaceElements(sendReceiveIface, portNode);
                        }

                        var nvDataIface = rPortPrototype.RequiredInterfaceTref.Value as INvDataInterface;
                        if (nvDataIface != null && nvDataIface.NvDatas.Count > 0)
                        {
                            var portNode = new ReferrableTreeElementViewModel(rPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddNvDataInterfaceElements(nvDataIface, portNode);
                        }
                    }
                }
            }

            // PR port elements become PRPortVariableTreeElementViewModel nodes in
            // AddInterfaceElements, which gives them the two-direction preselection.
            foreach (var prPortPrototype in swc.Ports.OfType<IPRPortPrototype>())
            {
                if (prPortPrototype != null && prPortPrototype.ProvidedRequiredInterfaceTref.Value != null)
                {
                    if (prPortPrototype.ProvidedRequiredInterfaceTref.Value is ISenderReceiverInterface ||
                        prPortPrototype.ProvidedRequiredInterfaceTref.Value is INvDataInterface)
                    {
                        var sendReceiveIface = prPortPrototype.ProvidedRequiredInterfaceTref.Value as ISenderReceiverInterface;

                        if (sendReceiveIface != null && sendReceiveIface.DataElements.Count > 0)
                        {
                            var portNode = new ReferrableTreeElementViewModel(prPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddSenderReceiverInterfaceElements(sendReceiveIface, portNode);
                        }

                        var nvDataIface = prPortPrototype.ProvidedRequiredInterfaceTref.Value as INvDataInterface;
                        if (nvDataIface != null && nvDataIface.NvDatas.Count > 0)
                        {
                            var portNode = new ReferrableTreeElementViewModel(prPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddNvDataInterfaceElements(nvDataIface, portNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one node per inter-runnable variable and checks it if the runnable reads or writes
        /// it locally. Accesses whose accessed variable is unset are ignored in the match.
        /// </summary>
        private void CreateVariableNodes(IEnumerable<IVariableDataPrototype> variables, CustomTreeElementViewModel parentNode)
        {
            foreach (var variable in variables)
            {
                var variableNode = new ReferrableTreeElementViewModel(variable);
                parentNode.Children.Add(variableNode);
                variableNode.Owner = parentNode;

                // Read and written accesses both just set the node to true; local variables have
                // no partial state, unlike PR port elements.
                if (runnableEntity.ReadLocalVariables.Any(item => item.AccessedVariable.Value != null && item.AccessedVariable.Value.LocalVariableRef.Value == variable))
                {
                    variableNode.IsSelected = true;
                }

                if (runnableEntity.WrittenLocalVariables.Any(item => item.AccessedVariable.Value != null && item.AccessedVariable.Value.LocalVariableRef.Value == variable))
                {
                    variableNode.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Creates one element node per data element of the interface under the given port node.
        /// </summary>
        private void AddSenderReceiverInterfaceElements(ISenderReceiverInterface iface, ReferrableTreeElementViewModel portNode)
        {
            foreach (var dataElement in iface.DataElements)
            {
                AddInterfaceElements(portNode, dataElement);
            }
        }

        private void AddNvDataInterfaceElements(INvDataInterface iface, ReferrableTreeElementViewModel portNode)
        {
            foreach (var dataElement in iface.NvDatas)
            {
                AddInterfaceElements(portNode, dataElement);
            }
        }

        /// <summary>
        /// Creates one node for a port element and sets its preselection. The five collections are
        /// checked in a fixed order: write, send, read, receive-by-value, receive-by-arguments. The
        /// SendWrite checks run before the ReadReceive checks, and CheckSetPreselection's PR port
        /// logic depends on that order.
        /// </summary>
        private void AddInterfaceElements(ReferrableTreeElementViewModel portNode, IVariableDataPrototype element)
        {
            ReferrableTreeElementViewModel elementNode = null;

            // Elements of PR ports need the extra direction flags, so they get the subclass; all
            // other ports use the plain node.
            if (portNode.Element is IPRPortPrototype)
            {
                elementNode = new PRPortVariableTreeElementViewModel(element);
            }
            else
            {
                elementNode = new ReferrableTreeElementViewModel(element);   
            }


            // The node is attached before preselection so it is in the tree even when no access
            // matches.
            portNode.Children.Add(elementNode);
            elementNode.Owner = portNode;

            // A true result means the node's final state is set, and later collections are not
            // checked.
            if (CheckSetPreselection(portNode, element, elementNode, runnableEntity.DataWriteAccesss, AccessDirection.SendWrite))
                return;
            if (CheckSetPreselection(portNode, element, elementNode, runnableEntity.DataSendPoints, AccessDirection.SendWrite))
                return;

            // For a PR element already marked for SendWrite, a match here is what completes it to
            // fully checked.
            if (CheckSetPreselection(portNode, element, elementNode, runnableEntity.DataReadAccesss, AccessDirection.ReadReceive))
                return;
            if (CheckSetPreselection(portNode, element, elementNode, runnableEntity.DataReceivePointByValues, AccessDirection.ReadReceive))
                return;
            if (CheckSetPreselection(portNode, element, elementNode, runnableEntity.DataReceivePointByArguments, AccessDirection.ReadReceive))
                return;
        }

        /// <summary>
        /// Returns true only when the node's state is final. A match needs an existing access with
        /// the same port prototype and data prototype as this node. Accesses with an unset variable
        /// reference or instance reference never match. For plain nodes the first match checks the
        /// node. For PR port nodes a match in only one direction leaves the node indeterminate
        /// (null), and a match in both directions checks it.
        /// </summary>
        private bool CheckSetPreselection(ReferrableTreeElementViewModel portNode, IVariableDataPrototype element, ReferrableTreeElementViewModel elementNode, ICreateableListDescriptor<IVariableAccess> variableAccessCollection, AccessDirection accessDirection)
        {
            // Both references are compared by object identity with the port node's element and the
            // data element.
            if (variableAccessCollection.Any(item =>
            item.AccessedVariable.Value != null &&
            item.AccessedVariable.Value.AutosarVariableIref.Value != null &&
            item.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value == portNode.Element &&
            item.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value == element))
            {
                // First SendWrite hit on a PR element that is still false: record the direction
                // and go indeterminate. The method then returns false so read collections are
                // still looked at.
                if (elementNode is PRPortVariableTreeElementViewModel prPortVariableTreeElementViewModel && !prPortVariableTreeElementViewModel.ExistInSendWrite && accessDirection == AccessDirection.SendWrite && prPortVariableTreeElementViewModel.IsSelected == false)
                {
                    // Later branches read these flags, so a second SendWrite hit (e.g. the pair in
                    // both DataWriteAccesss and DataSendPoints) changes nothing.
                    prPortVariableTreeElementViewModel.ExistInSendWrite = true;
                    prPortVariableTreeElementViewModel.IsSelected = null;
                }
                else if (elementNode is PRPortVariableTreeElementViewModel prPortVariableTreeElementViewModel1 && !prPortVariableTreeElementViewModel1.ExistInReadReceive && accessDirection == AccessDirection.ReadReceive && prPortVariableTreeElementViewModel1.IsSelected == false)
                {
                    // ReadReceive hit with no prior SendWrite hit, and the node still false. The
                    // node becomes indeterminate and stays so unless nothing else matches, because
                    // the SendWrite checks have already run.
                    prPortVariableTreeElementViewModel1.ExistInReadReceive = true;
                    prPortVariableTreeElementViewModel1.IsSelected = null;
                }
                else if (elementNode is PRPortVariableTreeElementViewModel prPortVariableTreeElementViewModel2 && prPortVariableTreeElementViewModel2.ExistInSendWrite && !prPortVariableTreeElementViewModel2.ExistInReadReceive && accessDirection == AccessDirection.ReadReceive)
                {
                    // Both directions found, e.g. the pair is in DataWriteAccesss and
                    // DataReadAccesss: the node becomes fully checked and the search stops.
                    prPortVariableTreeElementViewModel2.ExistInReadReceive = true;
                    prPortVariableTreeElementViewModel2.IsSelected = true;
                    return true;
                }
                else if (!(portNode.Element is IPRPortPrototype))
                {
                    // Plain P or R port element: any single match checks the node.
                    elementNode.IsSelected = true;
                    return true;
                }
            }
            // Also reached on a match for a PR element that only updated flags, or whose state did
            // not change.
            return false;
        }

        /// <summary>
        /// Depth-first pass that handles children before their parent. Checked leaves propagate
        /// true upwards, indeterminate ones propagate null, and false nodes do nothing.
        /// </summary>
        private void PreselectParentElements(IEnumerable<ITreeElementViewModel> branch)
        {
            foreach (var element in branch)
            {
                // Recursing first means a parent's own IsSelected already reflects its children
                // when it is examined.
                if (element.HasChildren)
                {
                    PreselectParentElements(element.Children);
                }

                // IsSelected is nullable; null stands for the indeterminate state that PR port
                // elements get when only one access direction exists.
                if (element.IsSelected != null)
                {
                    if (element.IsSelected.Value)
                    {
                        element.SelectMinBranchOfParents(true);
                    }
                }
                else
                {
                    // Partial state also propagates, so the parent port and root appear
                    // indeterminate too.
                    element.SelectMinBranchOfParents(null);
                }
            }
        }

        /// <summary>
        /// Writes the tree state back in this order: PR ports, then P ports, then R ports, then
        /// local variables. Each port pass only touches existing accesses whose port reference
        /// casts to that pass's port type, plus accesses with unset references, which every pass
        /// deletes. Requires CreateTree to have run.
        /// </summary>
        internal void UpdateAccessPoints()
        {
            var preCheckedPRPortElements = new List<KeyValuePair<IPRPortPrototype, IVariableDataPrototype>>();
            var nullCheckedPRPortElements = new List<KeyValuePair<IPRPortPrototype, IVariableDataPrototype>>();
            // PR ports collect both lists: checked pairs are ensured in both directions, and
            // indeterminate pairs keep their existing accesses without new ones being added.
            GatherCheckedElements(preCheckedPRPortElements, nullCheckedPRPortElements, rootNodePorts.Children);
            UpdatePRPortAccessPoints(preCheckedPRPortElements, nullCheckedPRPortElements);

            var preCheckedPPortElements = new List<KeyValuePair<IPPortPrototype, IVariableDataPrototype>>();
            // P and R ports have no indeterminate state, so their null-checked list is a
            // throwaway.
            GatherCheckedElements(preCheckedPPortElements, new List<KeyValuePair<IPPortPrototype, IVariableDataPrototype>>(), rootNodePorts.Children);
            UpdatePPortAccessPoints(preCheckedPPortElements);

            var preCheckedRPortElements = new List<KeyValuePair<IRPortPrototype, IVariableDataPrototype>>();
            GatherCheckedElements(preCheckedRPortElements, new List<KeyValuePair<IRPortPrototype, IVariableDataPrototype>>(), rootNodePorts.Children);
            UpdateRPortAccessPoints(preCheckedRPortElements);

            // Only checked variables matter for locals; the indeterminate list is discarded.
            var preCheckedExplicitlocalAccesses = new List<IVariableDataPrototype>();
            GatherCheckedElements(preCheckedExplicitlocalAccesses, new List<IVariableDataPrototype>(), rootNodeExplicitInterrunnable.Children);

            var preCheckedImplicitlocalAccesses = new List<IVariableDataPrototype>();
            GatherCheckedElements(preCheckedImplicitlocalAccesses, new List<IVariableDataPrototype>(), rootNodeImplicitInterrunnable.Children);
            // Union removes duplicates, so a variable checked under both roots yields a single new
            // access.
            UpdateLocalAccessPoints(preCheckedExplicitlocalAccesses.Union(preCheckedImplicitlocalAccesses).ToList());
        }

        /// <summary>
        /// Keeps existing written and read local accesses whose variable is still checked and
        /// deletes the rest. Checked variables with no existing access are then added as read
        /// accesses only.
        /// </summary>
        private void UpdateLocalAccessPoints(List<IVariableDataPrototype> localAccessesToAdd)
        {
            // Snapshot of the checked set used as the keep-list; the original list shrinks during
            // cleanup and becomes the add-list.
            var localAccessesForCleanUp = localAccessesToAdd.ToList<IVariableDataPrototype>();

            TryFindAndCleanUpLocalVariableAccessCollection(localAccessesToAdd, localAccessesForCleanUp, runnableEntity.WrittenLocalVariables);
            TryFindAndCleanUpLocalVariableAccessCollection(localAccessesToAdd, localAccessesForCleanUp, runnableEntity.ReadLocalVariables);


            // Example: checked {V1, V2}, V1 already in WrittenLocalVariables. V1 is kept and
            // removed from the list, so only V2 is added to ReadLocalVariables.
            if (localAccessesToAdd.Count >= 1)
            {
                AddLocalAccessPoints(localAccessesToAdd, runnableEntity.ReadLocalVariables);
            }
        }


        /// <summary>
        /// Creates one access per variable, each with a new accessed-variable reference pointing at
        /// the local variable and a generated short name.
        /// </summary>
        private void AddLocalAccessPoints(List<IVariableDataPrototype> localAccessesToAdd, ICreateableListDescriptor<IVariableAccess> accesses)
        {
            foreach (var localVariable in localAccessesToAdd)
            {
                var local = accesses.AddNew();
                // SetNew creates the accessed-variable object, and its local reference is then
                // pointed at the variable.
                local.AccessedVariable.SetNew().LocalVariableRef.Set(localVariable);

                local.TrySetGeneratedShortName();
            }
        }

        /// <summary>
        /// Keep-list is checked plus indeterminate pairs, but only checked pairs are added. Sending
        /// and receiving get separate add-lists. An indeterminate pair therefore keeps whichever
        /// accesses exist and gains none. A checked pair missing in one direction gains an access
        /// for that direction only.
        /// </summary>
        internal void UpdatePRPortAccessPoints<TPortPrototype, TVariableDataPrototype>(List<KeyValuePair<TPortPrototype, TVariableDataPrototype>> accessesToAdd, List<KeyValuePair<TPortPrototype, TVariableDataPrototype>> nullCheckedAccesses )
            where TPortPrototype : class, IPortPrototype
            where TVariableDataPrototype : class, IARObject
        {
            // Union of pair lists; KeyValuePair compares key and value with their own equality.
            var accessesForCleanUp = accessesToAdd.Union(nullCheckedAccesses).ToList<KeyValuePair<TPortPrototype, TVariableDataPrototype>>();
            // Two independent copies, because each direction removes the pairs it already holds
            // from its own list.
            var dataSendPointsAccessesToAdd = accessesToAdd.ToList<KeyValuePair<TPortPrototype, TVariableDataPrototype>>();
            var dataReceiveAccessesToAdd = accessesToAdd.ToList<KeyValuePair<TPortPrototype, TVariableDataPrototype>>();

            // Existing write accesses and send points both count as the send direction, so a pair
            // present in either is not added again.
            TryFindAndCleanUpVariableAccessCollection(dataSendPointsAccessesToAdd, accessesForCleanUp, runnableEntity.DataSendPoints);
            TryFindAndCleanUpVariableAccessCollection(dataSendPointsAccessesToAdd, accessesForCleanUp, runnableEntity.DataWriteAccesss);

            TryFindAndCleanUpVariableAccessCollection(dataReceiveAccessesToAdd, accessesForCleanUp, runnableEntity.DataReceivePointByValues);
            TryFindAndCleanUpVariableAccessCollection(dataReceiveAccessesToAdd, accessesForCleanUp, runnableEntity.DataReceivePointByArguments);
            TryFindAndCleanUpVariableAccessCollection(dataReceiveAccessesToAdd, accessesForCleanUp, runnableEntity.DataReadAccesss);

            // Non-queued elements go to DataWriteAccesss and queued ones to DataSendPoints.
            if (dataSendPointsAccessesToAdd.Count >= 1)
            {
                UpdateAccessPoints(dataSendPointsAccessesToAdd, runnableEntity.DataWriteAccesss, runnableEntity.DataSendPoints);
            }

            if (dataReceiveAccessesToAdd.Count >= 1)
            {
                UpdateAccessPoints(dataReceiveAccessesToAdd, runnableEntity.DataReadAccesss, runnableEntity.DataReceivePointByArguments);
            }
        }

        /// <summary>
        /// Keeps P port send/write accesses whose pair is still checked, deletes those that are
        /// not, and adds the missing ones.
        /// </summary>
        internal void UpdatePPortAccessPoints<TPortPrototype, TVariableDataPrototype>(List<KeyValuePair<TPortPrototype, TVariableDataPrototype>> accessesToAdd) 
            where TPortPrototype : class, IPortPrototype
            where TVariableDataPrototype : class, IARObject
        {
            var accessesForCleanUp = accessesToAdd.ToList<KeyValuePair<TPortPrototype, TVariableDataPrototype>>();

            TryFindAndCleanUpVariableAccessCollection(accessesToAdd, accessesForCleanUp, runnableEntity.DataSendPoints );
            TryFindAndCleanUpVariableAccessCollection(accessesToAdd, accessesForCleanUp, runnableEntity.DataWriteAccesss);

            if (accessesToAdd.Count >= 1)
            {
                UpdateAccessPoints(accessesToAdd, runnableEntity.DataWriteAccesss, runnableEntity.DataSendPoints);
            }
        }

        /// <summary>
        /// Receive counterpart of UpdatePPortAccessPoints. Existing receive-by-value points are
        /// kept if still checked. New accesses only go to DataReadAccesss or, for queued elements,
        /// DataReceivePointByArguments.
        /// </summary>
        internal void UpdateRPortAccessPoints<TPortPrototype, TVariableDataPrototype>(List<KeyValuePair<TPortPrototype, TVariableDataPrototype>> accessesToAdd)
            where TPortPrototype : class, IPortPrototype
            where TVariableDataPrototype : class, IARObject
        {
            var accessesForCleanUp = accessesToAdd.ToList<KeyValuePair<TPortPrototype, TVariableDataPrototype>>();

            TryFindAndCleanUpVariableAccessCollection(accessesToAdd, accessesForCleanUp, runnableEntity.DataReceivePointByValues);
            TryFindAndCleanUpVariableAccessCollection(accessesToAdd, accessesForCleanUp, runnableEntity.DataReceivePointByArguments);
            TryFindAndCleanUpVariableAccessCollection(accessesToAdd, accessesForCleanUp, runnableEntity.DataReadAccesss);

            if (accessesToAdd.Count >= 1)
            {
                UpdateAccessPoints(accessesToAdd, runnableEntity.DataReadAccesss, runnableEntity.DataReceivePointByArguments);
            }
        }

        /// <summary>
        /// For each pair, adds one access to the queued or the standard collection and points its
        /// instance reference at the port and data element. The cast to IVariableDataPrototype
        /// throws if the pair's value is some other IARObject.
        /// </summary>
        internal void UpdateAccessPoints<TPortPrototype, TVariableDataPrototype>(List<KeyValuePair<TPortPrototype, TVariableDataPrototype>> accessesToAdd, ICreateableListDescriptor<IVariableAccess> standardVariableAccessCollection, ICreateableListDescriptor<IVariableAccess> queuedVariableAccessCollection)
            where TPortPrototype : IPortPrototype
            where TVariableDataPrototype : IARObject
        {
            foreach (var kvPair in accessesToAdd)
            {
                // Example: a data element with a QUEUED implementation policy on a P port becomes
                // a send point; any other policy becomes a write access.
                IVariableAccess local = IsQueued((IVariableDataPrototype)kvPair.Value) ? queuedVariableAccessCollection.AddNew() : standardVariableAccessCollection.AddNew();
                var variableAccess = local.AccessedVariable.SetNew().AutosarVariableIref.SetNew();
                variableAccess.PortPrototypeRef.Set(kvPair.Key);
                variableAccess.TargetDataPrototypeRef.Set((IVariableDataPrototype)kvPair.Value);

                local.TrySetGeneratedShortName();
            }
        }

        /// <summary>
        /// Walks every existing local access. Entries with no accessed variable or no local
        /// variable reference are deleted outright. An entry whose variable is in the keep-list
        /// stays and is removed from the add-list; any other entry is deleted.
        /// </summary>
        private void TryFindAndCleanUpLocalVariableAccessCollection(List<IVariableDataPrototype> localAccessesToAdd, List<IVariableDataPrototype> localAccessesForCleanUp, ICreateableListDescriptor<IVariableAccess> localAccesses )
        {
            // Iterates over a copy so entries can be deleted while looping.
            foreach (var localRead in localAccesses.ToList())
            {
                var local = localRead.AccessedVariable.Value;
                var localVariableRef = local?.LocalVariableRef.Value;

                // Unresolvable accesses are always removed, whatever was checked.
                if (local == null || localVariableRef == null)
                {
                    localRead.Delete();
                    continue;
                }

                var localVariable = localRead.AccessedVariable.Value.LocalVariableRef.Value;
                if (localVariable != null)
                {
                    // Contains and Remove use reference equality of the variable prototypes unless
                    // those types override Equals.
                    if (localAccessesForCleanUp.Contains(localVariable))
                    {
                        localAccessesToAdd.Remove(localVariable);
                    }
                    else
                    {
                        localRead.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Port access version of the local cleanup. Accesses whose port or target reference does
        /// not cast to the given generic types are left untouched, so each port-kind pass only
        /// judges its own accesses. Unset references are deleted in every pass.
        /// </summary>
        private static void TryFindAndCleanUpVariableAccessCollection<TPortPrototype, TVariableDataPrototype>(List<KeyValuePair<TPortPrototype, TVariableDataPrototype>> accessesToAdd, List<KeyValuePair<TPortPrototype, TVariableDataPrototype>> acceccesForCleanUp, ICreateableListDescriptor<IVariableAccess> variableAccessCollection)
         where TPortPrototype : class, IPortPrototype
         where TVariableDataPrototype : class, IARObject
        {
            // Copy of the collection, because read.Delete() may run inside the loop.
            foreach (var read in variableAccessCollection.ToList())
            {
                var iAutosarVariableRef = read.AccessedVariable.Value;
                var iVariableInAtomicSWCTypeInstanceRef = iAutosarVariableRef?.AutosarVariableIref.Value;

                // Example: an access whose accessed variable was never set is deleted by whichever
                // pass reaches it first.
                if (iAutosarVariableRef == null || iVariableInAtomicSWCTypeInstanceRef == null)
                {
                    read.Delete();
                    continue;
                }

                // The cast picks out accesses for this pass's port kind, e.g. IPRPortPrototype in
                // the PR pass; others are skipped rather than deleted.
                var portPrototype = iVariableInAtomicSWCTypeInstanceRef.PortPrototypeRef.Value as TPortPrototype;
                if (portPrototype != null)
                {
                    var dataElement = iVariableInAtomicSWCTypeInstanceRef.TargetDataPrototypeRef.Value as TVariableDataPrototype;
                    if (dataElement != null)
                    {
                        var pair = new KeyValuePair<TPortPrototype, TVariableDataPrototype>(portPrototype, dataElement);

                        // Still selected: keep the access, and remove the pair so it is not
                        // created twice. Not selected: delete the access.
                        if (acceccesForCleanUp.Contains(pair))
                        { 
                            accessesToAdd.Remove(pair);
                        }
                        else
                        { 
                            read.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between the queued and the standard access collection in UpdateAccessPoints.
        /// </summary>
        private bool IsQueued(IVariableDataPrototype variableDataPrototype)
        {
            return variableDataPrototype.GetSwImplPolicy() == SwImplPolicyEnum.QUEUED;
        }

        /// <summary>
        /// Node for an element of a PR port. It remembers which access directions matched during
        /// preselection, so CheckSetPreselection can turn one match into indeterminate and two into
        /// checked.
        /// </summary>
        internal class PRPortVariableTreeElementViewModel : ReferrableTreeElementViewModel
        {
            public PRPortVariableTreeElementViewModel(IReferrable element) : base(element)
            {
            }

            /// <summary>
            /// Set when a write access or send point for this port and element was found.
            /// </summary>
            public bool ExistInSendWrite { get; set; }

            public bool ExistInReadReceive { get; set; }
        }

        
        /// <summary>
        /// Recursively collects port element nodes whose owner node wraps a TPortPrototype. Checked
        /// nodes go to checkedElements; indeterminate nodes under a PR port go to
        /// nullCheckedElements. Only nodes that are not collected are searched further, which is
        /// how the walk gets from port nodes down to their elements.
        /// </summary>
        internal static void GatherCheckedElements<TPortPrototype>(List<KeyValuePair<TPortPrototype, IVariableDataPrototype>> checkedElements,
            List<KeyValuePair<TPortPrototype, IVariableDataPrototype>> nullCheckedElements, IEnumerable<ITreeElementViewModel> children )
            where TPortPrototype : IPortPrototype
        {
            foreach (var child in children)
            {
                var ownerRef = child.Owner as ReferrableTreeElementViewModel;
                var childRef = child as ReferrableTreeElementViewModel;

                if (childRef != null)
                {
                    if (childRef.Element is IVariableDataPrototype)
                    { 
                        // An indeterminate node counts as null-checked only if its owner is both
                        // TPortPrototype and a PR port. For other port kinds it falls through and
                        // its children are searched instead.
                        if (childRef.IsSelected == null && ownerRef != null && ownerRef.Element is TPortPrototype && ownerRef.Element is IPRPortPrototype)
                        {
                            nullCheckedElements.Add(CreateCacheEntry<TPortPrototype>(childRef));
                            continue;
                        }
                    }

                    // Nodes that are false, or checked but owned by another port type, fall
                    // through to the recursion below.
                    if (childRef.Element is IVariableDataPrototype && childRef.IsSelected != null)
                    {
                        if (childRef.IsSelected.Value && ownerRef != null && ownerRef.Element is TPortPrototype)
                        {
                            checkedElements.Add(CreateCacheEntry<TPortPrototype>(childRef));
                            continue;
                        }
                    }

                    // Element nodes have no children in this tree, so here the recursion only goes
                    // further for root and port nodes.
                    GatherCheckedElements(checkedElements, nullCheckedElements, childRef.Children);
                }
            }
        }

        /// <summary>
        /// Flat version for inter-runnable variables, with no port owner. A checked variable node
        /// goes to result and its children are skipped. An indeterminate one goes to
        /// nullCheckedElements, and its children are still searched.
        /// </summary>
        private void GatherCheckedElements(List<IVariableDataPrototype> result, List<IVariableDataPrototype> nullCheckedElements, IEnumerable<ITreeElementViewModel> children )
        {
            foreach (var child in children)
            {
                var childRef = child as ReferrableTreeElementViewModel;

                if (childRef != null)
                {
                    var variablePrototype = childRef.Element as IVariableDataPrototype;
                    if (variablePrototype != null)
                    {
                        // Collected independently of the check below; a null node also falls
                        // through to the recursion.
                        if (childRef.IsSelected == null)
                        {
                            nullCheckedElements.Add(variablePrototype);
                        }
                    }


                    var variableDataPrototype = childRef.Element as IVariableDataPrototype;
                    if (variableDataPrototype != null)
                    {
                        // Only an explicit true counts; false and null are not added to result.
                        if (childRef.IsSelected != null && childRef.IsSelected.Value)
                        {
                            result.Add(variableDataPrototype);
                            continue;
                        }
                    }

                    GatherCheckedElements(result, nullCheckedElements, childRef.Children);
                }
            }
        }

        /// <summary>
        /// Pairs the node's owner port with its data element. Requires node.Owner to be a
        /// ReferrableTreeElementViewModel whose element casts to TPortPrototype, which the generic
        /// GatherCheckedElements checks before calling.
        /// </summary>
        private static KeyValuePair<TPortPrototype, IVariableDataPrototype> CreateCacheEntry<TPortPrototype>(ReferrableTreeElementViewModel node) 
            where TPortPrototype : IPortPrototype
        {
            var result = new KeyValuePair<TPortPrototype, IVariableDataPrototype>((TPortPrototype)((ReferrableTreeElementViewModel)node.Owner).Element, (IVariableDataPrototype)node.Element);
            return result;
        }
    }
}
