/*
 * Builds a selection tree for an RTE event's mode instance references and records the user's
 * choice as a set of mode-and-port entries. CreateTree walks the owning atomic software
 * component's ports. For each required port whose interface is a mode switch interface with a
 * typed mode group, it adds port, interface, group and one leaf per mode declaration, and
 * registers a matching unselected entry in modeIrefSelections. In DisabledModeIrefs mode the tree
 * allows several leaves, those already in the event's DisabledModeIrefs start selected, and
 * SelectedChangedHandler copies each leaf's IsSelected into its entry. In ModeIrefs mode the focus
 * handler clears every entry and marks only the one for the focused leaf; SelectedModeIrefs then
 * yields the entries whose IsSelected is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    /// <summary>
    /// Custom selection dialog for the mode instance refs and disabled mode instance refs of an RTE event
    /// </summary>
    public class ModeIrefSelectionDialog : CustomSelectionViewModel
    {
        /// <summary>
        /// The event being edited; only its DisabledModeIrefs collection is read, and only to
        /// pre-select leaves in DisabledModeIrefs mode.
        /// </summary>
        private readonly IRTEEvent element;
        /// <summary>
        /// Fixed at construction; decides the tree's selection mode, where pre-selection comes
        /// from, and which of the two event handlers does any work.
        /// </summary>
        private readonly ModeIrefType modeIrefType;

        /// <summary>
        /// Null when the event is not owned by an internal behavior that is itself owned by an
        /// atomic component; CreateTree then adds no nodes at all.
        /// </summary>
        private readonly IAtomicSwComponentType atomicSwComponentType;

        /// <summary>
        /// Holds one entry per (mode declaration, required port) leaf created by CreateTree; the
        /// two handlers only flip the IsSelected flags of these entries.
        /// </summary>
        private readonly ModeIrefSelections modeIrefSelections;

        /// <summary>
        /// Builds a new collection on every access; entries whose IsSelected is null or false are
        /// left out.
        /// </summary>
        public ModeIrefSelections SelectedModeIrefs => new ModeIrefSelections(modeIrefSelections.Where(t => t.IsSelected.HasValue && t.IsSelected.Value));

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="element">The edited entity</param>
        /// <param name="modeIrefType">Specifies the type of edit (DisabledModeIref or ModeIref)</param>
        /// <param name="selectedPort">A single selected ModeIref (saved in its non-disabled variant) which will be pre-selected in the dialog</param>
        /// <param name="selectedMode">A single selected ModeIref (saved in its non-disabled variant) which will be pre-selected in the dialog</param>
        public ModeIrefSelectionDialog(IRTEEvent element, ModeIrefType modeIrefType = ModeIrefType.DisabledModeIrefs, IBaseElement selectedPort = null, IBaseElement selectedMode = null)
        {
            this.element = element;
            this.modeIrefType = modeIrefType;

            atomicSwComponentType = (element.Owner as ISwcInternalBehavior)?.Owner as IAtomicSwComponentType;

            modeIrefSelections = new ModeIrefSelections();

            // ModeIrefs allows only one leaf to be chosen, DisabledModeIrefs any number;
            // CanHitOkButton depends on this choice.
            FilteredTreeViewModel.SelectionMode = modeIrefType == ModeIrefType.ModeIrefs
                ? SelectionMode.SingleLeafSelection
                : SelectionMode.MultipleSelection;

            ShowPropertyView = false;
            FilteredTreeViewModel.IsExpanded = true;
            // In ModeIrefs mode this focus handler, not SelectedChangedHandler, is what marks the
            // chosen entry.
            FilteredTreeViewModel.OnFocusedElementChanged += FilteredTreeViewModelOnOnFocusedElementChanged;

            // The pre-selected port and mode are kept only for ModeIrefs; in the other mode they
            // stay null and pre-selection comes from the event's DisabledModeIrefs instead.
            if (modeIrefType == ModeIrefType.ModeIrefs)
            {
                this.singleSelectedPort = selectedPort;
                this.singleSelectedMode = selectedMode;
            }
        }

        private readonly IBaseElement singleSelectedPort;
        private readonly IBaseElement singleSelectedMode;

        protected override void CreateTree(IBaseElement owner)
        {
            if (atomicSwComponentType != null)
            {
                ReferrableTreeElementViewModel atomicSwcNode = new ReferrableTreeElementViewModel(atomicSwComponentType);
                atomicSwcNode.PropertyChanged += SelectedChangedHandler;
                FilteredTreeViewModel.Elements.Add(atomicSwcNode);

                ReferrableTreeElementViewModel nodeToSelect = null;

                List<ReferrableTreeElementViewModel> preSelectedNodesToSelect = new List<ReferrableTreeElementViewModel>();

                Dictionary<Guid, ISet<Guid>> modeIrefDict = new Dictionary<Guid, ISet<Guid>>();

                // The dictionary stays empty in ModeIrefs mode, where it is never consulted.
                if (modeIrefType == ModeIrefType.DisabledModeIrefs)
                {
                    modeIrefDict = BuildModeIrefDictionary();
                }

                // Create all child nodes (requiredPort – interface – modeDeclarationGroup – modeDeclaration)
                foreach (IPortPrototype port in atomicSwComponentType.Ports)
                {
                    // A port is attached to the component node only if at least one mode leaf was
                    // created under it, so non-required ports and ports without a mode switch
                    // interface or typed mode group do not appear.
                    bool hasDescendants = false;

                    ReferrableTreeElementViewModel portNode = CreateSubTreeItem(port);

                    if (TryAddInterface(out ReferrableTreeElementViewModel interfaceNode, portNode))
                    {
                        interfaceNode.Owner = portNode;

                        if (TryAddModeDeclarationGroup(out ReferrableTreeElementViewModel modeDeclarationGroupNode, interfaceNode))
                        {
                            modeDeclarationGroupNode.Owner = interfaceNode;

                            // The cast holds because TryAddModeDeclarationGroup only creates this
                            // node from a mode switch interface's ModeGroup value.
                            IModeDeclarationGroupPrototype modeDeclarationGroupPrototype = (IModeDeclarationGroupPrototype)modeDeclarationGroupNode.Element;

                            // A group prototype without a type reference yields no leaves, and its
                            // port is then left out of the tree.
                            if (modeDeclarationGroupPrototype.TypeTref.Value != null)
                            {
                                // Create the modeDeclaration nodes
                                foreach (IModeDeclaration modeDeclaration in modeDeclarationGroupPrototype.TypeTref.Value.ModeDeclarations)
                                {
                                    if (TryAddNode(out ReferrableTreeElementViewModel modeNode, modeDeclarationGroupNode, modeDeclaration))
                                    {
                                        modeNode.Owner = modeDeclarationGroupNode;

                                        // This cast cannot fail: reaching it requires
                                        // TryAddInterface to succeed, which only happens for
                                        // IAbstractRequiredPortPrototype ports.
                                        modeIrefSelections.CreateAdd(modeDeclaration, (IAbstractRequiredPortPrototype)port, false);

                                        if (modeIrefType == ModeIrefType.DisabledModeIrefs)
                                        {
                                            portNode.Owner = atomicSwcNode;
                                            // Matching uses both SdIds: with a dictionary {P: {A,
                                            // B}}, leaves A and B under port P start selected,
                                            // while leaf A under another port Q does not.
                                            modeNode.IsSelected = ContainsModeDeclaration(modeDeclaration, port, modeIrefDict);

                                            if (modeNode.IsSelected == true)
                                            {
                                                preSelectedNodesToSelect.Add(modeNode);
                                            }
                                        }
                                        else // ModeIrefType == ModeIrefType.ModeIrefs
                                        {
                                            // Both port and mode must match by SdId, because the
                                            // same mode declaration can appear under several
                                            // ports.
                                            if (singleSelectedPort != null && (singleSelectedMode != null && singleSelectedPort.SdId == port.SdId && singleSelectedMode.SdId == modeDeclaration.SdId))
                                            {
                                                nodeToSelect = modeNode;
                                            }
                                        }

                                        hasDescendants = true;
                                    }
                                }
                            }
                        }
                    }

                    if (hasDescendants)
                    {
                        atomicSwcNode.Children.Add(portNode);
                    }
                }

                FilteredTreeViewModel.IsExpanded = true;

                // Selection is applied through SelectionChanged(true) only after every port node
                // has been attached to the tree.
                foreach (ReferrableTreeElementViewModel node in preSelectedNodesToSelect)
                {
                    node.SelectionChanged(true);
                }

                // Focusing the matched leaf lets the focus handler mark its entry, so the
                // pre-selected reference is returned if the user changes nothing.
                if (modeIrefType == ModeIrefType.ModeIrefs && nodeToSelect != null)
                {
                    FilteredTreeViewModel.FocusedElement = nodeToSelect;
                }
            }
        }

        /// <summary>
        /// Always returns true; only the callers that check element types can return false. When no
        /// source element is given, the new node shows the target node's own element. The Owner set
        /// here is what the handlers later walk upward from a mode leaf to find its port.
        /// </summary>
        private bool TryAddNode(out ReferrableTreeElementViewModel createdNode, ReferrableTreeElementViewModel targetNode, IReferrable sourceNode = null)
        {
            sourceNode = sourceNode ?? targetNode.Element;

            createdNode = CreateSubTreeItem(sourceNode);
            targetNode.Children.Add(createdNode);
            createdNode.Owner = targetNode;

            return true;
        }

        /// <summary>
        /// Succeeds only for required ports whose GetInterface result is non-null; other port nodes
        /// get no children and are not added to the tree.
        /// </summary>
        private bool TryAddInterface(out ReferrableTreeElementViewModel interfaceNode, ReferrableTreeElementViewModel portNode)
        {
            interfaceNode = null;

            if (portNode != null && portNode.Element is IAbstractRequiredPortPrototype irpp && irpp.GetInterface() != null)
            {
                return TryAddNode(out interfaceNode, portNode, irpp.GetInterface());
            }

            return false;
        }

        /// <summary>
        /// Succeeds only when the interface is a mode switch interface whose ModeGroup value is
        /// set.
        /// </summary>
        private bool TryAddModeDeclarationGroup(out ReferrableTreeElementViewModel modeDeclarationGroupNode, ReferrableTreeElementViewModel interfaceNode)
        {
            modeDeclarationGroupNode = null;

            if (interfaceNode != null && interfaceNode.Element is IModeSwitchInterface modeSwitchInterface && modeSwitchInterface.ModeGroup.Value != null)
            {
                return TryAddNode(out modeDeclarationGroupNode, interfaceNode, modeSwitchInterface.ModeGroup.Value);
            }

            return false;
        }

        /// <summary>
        /// Create the currently used tree item and registers the SelectedChangedHandler
        /// </summary>
        /// <param name="referrableElement">The displayed element</param>
        private ReferrableTreeElementViewModel CreateSubTreeItem(IReferrable referrableElement)
        {
            ReferrableTreeElementViewModel subItem = new ReferrableTreeElementViewModel(referrableElement);
            // Every node, including the component root, gets this handler, so it receives property
            // changes at any level, not just on mode leaves.
            subItem.PropertyChanged += SelectedChangedHandler;
            return subItem;
        }

        /// <summary>
        /// Groups the event's existing disabled mode references by context port SdId into sets of
        /// mode SdIds. References lacking a context port or a target mode are skipped, and
        /// duplicates collapse in the set. Example: references (P, A), (P, B), (Q, A) give {P: {A,
        /// B}, Q: {A}}.
        /// </summary>
        private Dictionary<Guid, ISet<Guid>> BuildModeIrefDictionary()
        {
            Dictionary<Guid, ISet<Guid>> result = new Dictionary<Guid, ISet<Guid>>();

            foreach (IRModeInAtomicSwcInstanceRef modeIref in element.DisabledModeIrefs)
            {
                torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeInAtomicSwcInstanceRefSubtypes.IContextPortRef cpr = modeIref.ContextPortRef.Value;

                if (cpr != null)
                {
                    IModeDeclaration mode = modeIref.TargetModeDeclarationRef.Value;

                    if (mode != null)
                    {
                        Guid portGuid = cpr.SdId;

                        Guid modeGuid = mode.SdId;

                        if (result.TryGetValue(portGuid, out ISet<Guid> f))
                        {
                            f.Add(modeGuid);
                        }
                        else
                        {
                            f = new HashSet<Guid>
                            {
                                modeGuid
                            };

                            result.Add(portGuid, f);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// True only if the port has a key in the dictionary and its set holds the mode's SdId.
        /// </summary>
        private bool ContainsModeDeclaration(IModeDeclaration modeDeclaration, IPortPrototype port, Dictionary<Guid, ISet<Guid>> modeIrefDict)
        {
            if (modeIrefDict.TryGetValue(port.SdId, out var value) && value.Contains(modeDeclaration.SdId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the property changed event of the tree elements (syncs IsSelected of nodes with type IModeDeclaration)
        /// </summary>
        /// <param name="sender">The source</param>
        /// <param name="eventArgs">The arguments of the event</param>
        protected void SelectedChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Does nothing in ModeIrefs mode, where the chosen entry follows the focused node
            // instead.
            if (modeIrefType == ModeIrefType.DisabledModeIrefs && eventArgs.PropertyName == "IsSelected")
            {
                if (sender is ReferrableTreeElementViewModel senderNode)
                {
                    if (senderNode.IsSelected.HasValue && senderNode.IsSelected.Value)
                    {
                        if (!FilteredTreeViewModel.SelectedTreeElements.Contains(senderNode))
                        {
                            FilteredTreeViewModel.SelectedTreeElements.Add(senderNode);
                        }
                    }
                    else if (FilteredTreeViewModel.SelectedTreeElements.Contains(senderNode))
                    {
                        FilteredTreeViewModel.SelectedTreeElements.Remove(senderNode);
                    }

                    IAbstractRequiredPortPrototype port = null;

                    // Three Owner steps lead from a mode leaf through its group and interface
                    // nodes to the port node; for other nodes the chain ends elsewhere, and only
                    // mode declaration nodes update an entry anyway.
                    if (senderNode.Owner != null && senderNode.Owner.Owner != null && senderNode.Owner.Owner.Owner != null)
                    {
                        if (senderNode.Owner.Owner.Owner is ReferrableTreeElementViewModel atomicSwComponentNode)
                        {
                            if (atomicSwComponentNode.Element is IAbstractRequiredPortPrototype p)
                            {
                                port = p;
                            }
                        }
                    }

                    if (senderNode.Element is IModeDeclaration modeDeclaration && modeIrefSelections.TryGetModeIref(modeDeclaration, port, out ModeIrefSelection match) && match != null)
                    {
                        // Copies the nullable value as is, so a null IsSelected also keeps the
                        // entry out of SelectedModeIrefs.
                        match.IsSelected = senderNode.IsSelected;
                    }
                }
            }
        }
        /// <summary>
        /// Handles the event that occurs when the focus moved to another node of the tree
        /// </summary>
        /// <param name="sender">The source</param>
        /// <param name="eventArgs">The arguments of the event</param>
        private void FilteredTreeViewModelOnOnFocusedElementChanged(object sender, EventArgs eventArgs)
        {
            if (modeIrefType == ModeIrefType.ModeIrefs)
            {
                // All entries are cleared first, so at most one is selected afterwards, and
                // focusing a port, interface or group node leaves none selected.
                foreach (ModeIrefSelection t in modeIrefSelections)
                {
                    t.IsSelected = false;
                }

                if (FilteredTreeViewModel.FocusedElement is ReferrableTreeElementViewModel focusedElemenetNode)
                {
                    IAbstractRequiredPortPrototype port = null;

                    // Same three-step walk as in SelectedChangedHandler: from a mode leaf, the
                    // third Owner is the port node whose element identifies the entry.
                    if (focusedElemenetNode.Owner != null && focusedElemenetNode.Owner.Owner != null && focusedElemenetNode.Owner.Owner.Owner != null)
                    {
                        if (focusedElemenetNode.Owner.Owner.Owner is ReferrableTreeElementViewModel atomicSwComponentNode)
                        {
                            if (atomicSwComponentNode.Element is IAbstractRequiredPortPrototype p)
                            {
                                port = p;

                                if (focusedElemenetNode.Element is IModeDeclaration modeDeclaration && modeIrefSelections.TryGetModeIref(modeDeclaration, port, out ModeIrefSelection match) && match != null)
                                {
                                    match.IsSelected = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In ModeIrefs mode with single-leaf selection, OK is enabled only when a mode declaration
        /// leaf is among the selected tree elements, not a port, interface or group node.
        /// </summary>
        protected override bool CanHitOkButton()
        {
            // Use the default check in the DisabledModeIrefs dialog or for multiple selection
            if (modeIrefType == ModeIrefType.DisabledModeIrefs || FilteredTreeViewModel.SelectionMode == SelectionMode.MultipleSelection)
            {
                return base.CanHitOkButton();
            }

            // Allow OK button if a selected item is of type IModeDeclaration in the ModeIrefs dialog
            return FilteredTreeViewModel.SelectedTreeElements.OfType<ReferrableTreeElementViewModel>().Any(vm => vm.Element is IModeDeclaration);
        }

        /// <summary>
        /// ModeIrefs picks one mode leaf; DisabledModeIrefs edits the event's whole set of disabled
        /// mode references and is the constructor's default.
        /// </summary>
        public enum ModeIrefType
        {
            ModeIrefs = 0,
            DisabledModeIrefs = 1,
        }
    }
}
