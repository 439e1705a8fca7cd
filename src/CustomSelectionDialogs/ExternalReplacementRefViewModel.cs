/*
 * Builds a selection tree for one atomic software component and reads back the port that owns the
 * chosen data element. The root node wraps the component. Below it comes a node for its first
 * internal behavior, holding that behavior's static and AR-typed per-instance memories. After that
 * come nodes for its provided, required and provided-required ports whose interface is a
 * sender-receiver or NV data interface, each holding that interface's data elements. Data element
 * and port nodes get an Owner link to their parent node, and the selection getter walks one Owner
 * step up from the chosen node.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using System;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    /// <summary>
    /// Selection view model that lists the variable data prototypes of one component: its memories
    /// and the data elements reachable through its ports.
    /// </summary>
    public class ExternalReplacementRefViewModel : GenericSelectionViewModel
    {
        // The AtomicSWCType referred by External Replacement
        private readonly IAtomicSwComponentType atomic;

        public ExternalReplacementRefViewModel(IAtomicSwComponentType atomic)
        {
            // The component is fixed at construction, so every tree built by this instance is
            // rooted at the same component.
            this.atomic = atomic;
        }
        
        /// <summary>
        /// Create the tree that displays SWCsInternalBehavior and the related Memories
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="elementFilter"></param>
        protected override void CreateTree<TInterface>(IBaseElement owner, Predicate<TInterface> elementFilter)
        {
            //ReferrableTreeElementViewModel is used to store IReferrable element
            var rootNode = new ReferrableTreeElementViewModel(atomic);

            //Internal Behavior Node
            var ib = atomic.InternalBehaviors.FirstOrDefault();
            // FirstOrDefault means only the first internal behavior is shown; a component without
            // one skips the memory branch entirely.
            if (ib != null)
            {
                var ibNode = new ReferrableTreeElementViewModel(ib);

                //StaticMemory
                foreach (var instanceMemory in ib.StaticMemorys)
                {
                    // Each memory becomes a leaf under the behavior node, with its Owner set to
                    // that node.
                    CreateAndAddVariableDataPrototypeTreeNode(instanceMemory, ibNode);
                }
                //ArTypedPerInstanceMemory
                foreach (var arInstanceMemory in ib.ArTypedPerInstanceMemorys)
                {
                    CreateAndAddVariableDataPrototypeTreeNode(arInstanceMemory, ibNode);
                }

                // The behavior node is attached only if at least one memory was added, so a
                // behavior with no memories never shows up as an empty branch.
                if (ibNode.HasChildren)
                {
                    rootNode.Children.Add(ibNode);
                }
            }

            //AUTOSAR Ports (just allow select these as a port of an SWCsInternalBehavior)
            var swc = atomic;
            if (swc != null)
            {
                // Port nodes are appended after the behavior node, so among the root's children
                // they always follow it.
                CreatePortNodes(swc, rootNode);
            }

            // The whole dialog shows a single top-level element; the owner and elementFilter
            // arguments are not consulted here.
            FilteredTreeViewModel.Elements.Add(rootNode);
        }


        /// <summary>
        /// Create a tree node for the given data prototype and add it below the given node.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="ibNode"></param>
        private void CreateAndAddVariableDataPrototypeTreeNode(IVariableDataPrototype element, TreeElementViewModel ibNode)
        {
            // Owner must be set so that GetPortOfSelectedPrototypeRefForVariableDatePrototype can
            // find the parent node of a selected leaf.
            var newChildNode = new ReferrableTreeElementViewModel(element);
            newChildNode.Owner = ibNode;
            ibNode.Children.Add(newChildNode);
        }

        //load all ports of the component as features in the tree
        private void CreatePortNodes(ISwComponentType swc, ITreeElementViewModel rootNode)
        {
            //AUTOSAR Standard: add sender/receiver data elements
            //PPorts
            foreach (
                var ppPortPrototype in
                swc.Ports.OfType<IPPortPrototype>())
            {
                // A port whose interface reference does not resolve is skipped rather than shown
                // without children.
                if ((ppPortPrototype != null) && (ppPortPrototype.ProvidedInterfaceTref.Value != null))
                {
                    //Add only nodes for senderReceiverPorts with >0 sub data prototypes
                    if ((ppPortPrototype.ProvidedInterfaceTref.Value is ISenderReceiverInterface) ||
                        (ppPortPrototype.ProvidedInterfaceTref.Value is INvDataInterface)) //ClientServerInterface can't be selected as IOships
                    {
                        // The as-casts split the two accepted interface kinds. For example, a
                        // sender-receiver interface with three data elements yields one port node
                        // with three leaves, while one with zero elements yields no node for that
                        // port.
                        var senderReceiverIface = ppPortPrototype.ProvidedInterfaceTref.Value as ISenderReceiverInterface;
                        if ((senderReceiverIface != null) && (senderReceiverIface.DataElements.Count > 0))
                        {
                            var portNode = new ReferrableTreeElementViewModel(ppPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddSenderReceiverInterfaceElements(senderReceiverIface, portNode);
                        }

                        // NV data interfaces follow the same rule: the port node is only created
                        // when NvDatas is non-empty.
                        var nvDataIface = ppPortPrototype.ProvidedInterfaceTref.Value as INvDataInterface;
                        if ((nvDataIface != null) && (nvDataIface.NvDatas.Count > 0))
                        {
                            var portNode = new ReferrableTreeElementViewModel(ppPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddNvDataInterfaceElements(nvDataIface, portNode);
                        }
                    }
                }
            }
            //RPorts
            foreach (
                var rPortPrototype in
                swc.Ports.OfType<IRPortPrototype>())
            {
                // Required ports go through the same checks as provided ports, reading
                // RequiredInterfaceTref instead.
                if ((rPortPrototype != null) && (rPortPrototype.RequiredInterfaceTref.Value != null))
                {
                    //Add only nodes for senderReceiverPorts with >0 sub data prototypes
                    if ((rPortPrototype.RequiredInterfaceTref.Value is ISenderReceiverInterface) ||
                        (rPortPrototype.RequiredInterfaceTref.Value is INvDataInterface)) //ClientServerInterface can't be selected as IOships
                    {
                        var senderReceiverIface = rPortPrototype.RequiredInterfaceTref.Value as ISenderReceiverInterface;
                        if ((senderReceiverIface != null) && (senderReceiverIface.DataElements.Count > 0))
                        {
                            var portNode = new ReferrableTreeElementViewModel(rPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddSenderReceiverInterfaceElements(senderReceiverIface, portNode);
                        }

                        var nvDataIface = rPortPrototype.RequiredInterfaceTref.Value as INvDataInterface;
                        if ((nvDataIface != null) && (nvDataIface.NvDatas.Count > 0))
                        {
                            var portNode = new ReferrableTreeElementViewModel(rPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddNvDataInterfaceElements(nvDataIface, portNode);
                        }
                    }
                }
            }
            //PRPorts
            foreach (
                var prPortPrototype in
                swc.Ports.OfType<IPRPortPrototype>())
            {
                // Provided-required ports repeat the pattern with ProvidedRequiredInterfaceTref,
                // so all three port kinds produce identically shaped branches.
                if ((prPortPrototype != null) && (prPortPrototype.ProvidedRequiredInterfaceTref.Value != null))
                {
                    //Add only nodes for senderReceiverPorts with >0 sub data prototypes
                    if ((prPortPrototype.ProvidedRequiredInterfaceTref.Value is ISenderReceiverInterface) ||
                        (prPortPrototype.ProvidedRequiredInterfaceTref.Value is INvDataInterface)) //ClientServerInterface can't be selected as IOships
                    {
                        var senderReceiverIface = prPortPrototype.ProvidedRequiredInterfaceTref.Value as ISenderReceiverInterface;
                        if ((senderReceiverIface != null) && (senderReceiverIface.DataElements.Count > 0))
                        {
                            var portNode = new ReferrableTreeElementViewModel(prPortPrototype);
                            rootNode.Children.Add(portNode);
                            portNode.Owner = rootNode;
                            AddSenderReceiverInterfaceElements(senderReceiverIface, portNode);
                        }

                        var nvDataIface = prPortPrototype.ProvidedRequiredInterfaceTref.Value as INvDataInterface;
                        if ((nvDataIface != null) && (nvDataIface.NvDatas.Count > 0))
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
        /// Adds every data element of a sender-receiver interface as a leaf under the port node, in
        /// the interface's own order.
        /// </summary>
        private void AddSenderReceiverInterfaceElements(ISenderReceiverInterface iface, ReferrableTreeElementViewModel portNode)
        {
            foreach (var element in iface.DataElements)
            {
                CreateAndAddVariableDataPrototypeTreeNode(element, portNode);
            }
        }

        /// <summary>
        /// Adds every NV data element of the interface as a leaf under the port node, in the
        /// interface's own order.
        /// </summary>
        private void AddNvDataInterfaceElements(INvDataInterface iface, ReferrableTreeElementViewModel portNode)
        {
            foreach (var element in iface.NvDatas)
            {
                CreateAndAddVariableDataPrototypeTreeNode(element, portNode);
            }
        }

        /// <summary>
        /// Return the IOPort of the selected port prototype. It should not be used to
        /// check whether the selected one is valid; that was done when the OK button was enabled.
        /// (call this from within the action associated with the ok button
        /// </summary>
        /// <returns></returns>
        internal IPortPrototypeRef GetPortOfSelectedPrototypeRefForVariableDatePrototype()
        {
            // Only the first selected element counts; anything that is not a
            // ReferrableTreeElementViewModel makes the result null.
            var selectedPortNode = FilteredTreeViewModel.SelectedTreeElements.FirstOrDefault() as ReferrableTreeElementViewModel;
            if (selectedPortNode != null)
            {
                // The port is found through the Owner link, not through the selected element
                // itself, so the selection is expected to be a data element leaf.
                var parentNode = selectedPortNode.Owner as ReferrableTreeElementViewModel;
                if (parentNode != null)
                {
                    // If the parent node's element is not an IPortPrototypeRef, the result is
                    // null. A memory leaf, for instance, has the internal behavior node as its
                    // Owner.
                    if (parentNode.Element is IPortPrototypeRef portPrototypeRefNode)
                    {
                        return portPrototypeRefNode;
                    }
                }
            }

            return null;
        }
    }
}
