/*
 * Backs the edit dialog for a mode manager error event and lets the user pick, from a tree, which
 * mode group of which provided port the event refers to. Opening the dialog builds the tree of
 * provided ports, their mode switch interfaces and each interface's mode group, and selects the
 * leaf that matches the stored reference. A pick in the tree replaces the stored reference with a
 * new one that targets the picked group and names the port above it as context, and the delete
 * command clears that reference. Switching away from the Advanced tab reselects the leaf from the
 * stored reference. A shared flag lets handlers skip one focus change event that the code itself
 * causes.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PModeGroupInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using static torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PModeGroupInAtomicSwcInstanceRefSubtypes.IContextPPortRef;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
	[EntityType(typeof(ISwcModeManagerErrorEvent))]
    [torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes.License(torneTec.SystemDesk.Components.LicenseType.SystemDesk)]
    public class SwcModeManagerErrorEventViewModel : BaseRteEventViewModel<ISwcModeManagerErrorEvent, SwcModeManagerErrorEventView>
    {
        /// <summary>
        /// Pairs of mode group and providing port, gathered while the tree is built, used to
        /// confirm that a picked group really belongs to the port above it.
        /// </summary>
        private List<ModeDeclarationGroupStruct> modeDeclarationGroups;
        #region Selection Group Properties

        /// <summary>
        /// Tree of provided ports shown in the selection group; created when the dialog opens and
        /// dropped when it closes.
        /// </summary>
        private FilteredTreeViewModel selectedModeGroupViewModel;
        /// <summary>
        /// Set just before the code moves the tree focus itself, so the focus handler skips that
        /// one event and does not write the reference again.
        /// </summary>
        private bool isFocuesChangedInternal;
        private RelayCommand deleteModeGroupIrefCommand;

        #endregion Selection Group Properties

        public SwcModeManagerErrorEventViewModel() : base()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 2130;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 560;
        }

        #region ModeManagerErrorEvent -> ModeGroupIref

        public string ModeGroupIref
        {
            // Yields an empty string when there is no reference or the reference has no target
            // group, otherwise the short name of the target group.
            get => Element?.ModeGroupIref?.Value?.TargetModeGroupRef?.Value == null ? string.Empty 
                 : Element.ModeGroupIref.Value.TargetModeGroupRef.Value.ShortName.Value;
        }

        #endregion

        #region Selection Group Properties/Commands     

        public FilteredTreeViewModel SelectedModeGroupViewModel
        {
            get { return selectedModeGroupViewModel; }
        }

        #region Clear Mode Group Command

        public ICommand DeleteModeGroupIrefCommand
        {
            get
            {
                // Created on the first get and reused on later gets, so the binding and the
                // dispose on close both see the same command.
                deleteModeGroupIrefCommand = deleteModeGroupIrefCommand ?? new RelayCommand(DeleteOperationRef, CanDeleteOperationRef);
                return deleteModeGroupIrefCommand;
            }
        }

        private void DeleteOperationRef(object obj)
        {
            // The reference is cleared before the tree focus is removed, and the flag below keeps
            // the focus handler from acting on this clearing.
            Element.ModeGroupIref.Clear();
            if (SelectedModeGroupViewModel.FocusedElement != null)
            {
                isFocuesChangedInternal = true;
                SelectedModeGroupViewModel.FocusedElement = null;
            }
            OnPropertyChanged(() => ActivationInfo);
        }

        private bool CanDeleteOperationRef(object obj)
        {
            // Deleting is possible only while a reference is stored.
            return (Element.ModeGroupIref.Value != null);
        }

        #endregion

        #endregion
        #region Selection Group

        private void InitSelectedElements()
        {
            selectedModeGroupViewModel.Elements.Clear();

            // Only provided ports are listed; a port whose interface is not a mode switch
            // interface gets no node at all.
            var portPrototypes = GetPortPrototypes().OfType<IAbstractProvidedPortPrototype>();
            foreach (var item in portPrototypes)
            {
                var isModeSwitchPortInterface = false;
                var portNode = new ReferrableTreeElementViewModel((IReferrable)item);
                // Port and interface rows are disabled so that only the mode group leaf under them
                // can be picked.
                portNode.IsEnabled = false;
                var portInterface = (item as IPortPrototype).GetInterface() as IModeSwitchInterface;
                if (portInterface != null)
                {
                    var interfaceNode = new ReferrableTreeElementViewModel((IReferrable) portInterface);
                    interfaceNode.Owner = portNode;
                    interfaceNode.IsEnabled = false;
                    portNode.Children.Add(interfaceNode);
                    var modeDeclarationGroup = portInterface.ModeGroup.Value;
                    var modeGroupNode = new ReferrableTreeElementViewModel(modeDeclarationGroup);
                    modeGroupNode.Owner = interfaceNode;
                    interfaceNode.Children.Add(modeGroupNode);
                    // For example, port P1 with mode switch interface I1 and group G1 yields the
                    // tree P1 > I1 > G1 and the pair (G1, P1) here, while a port with any other
                    // interface kind adds nothing.
                    modeDeclarationGroups.Add(ModeDeclarationGroupStruct.Create(modeDeclarationGroup, item));       
                    isModeSwitchPortInterface = true;
                    if (TryGetInstanceRef(out var instanceRef))
                    {
                        var instanceModeDeclarationGroups = instanceRef?.TargetModeGroupRef?.Value;
                        var instancePModeGroupInAtomicSwcInstanceRef = instanceRef?.ContextPPortRef.ValueAs<IPortPrototype>();

                        // The leaf is selected only when both the stored target group and the
                        // stored context port match this group and this port by SdId, so the same
                        // group under another port stays unselected.
                        modeGroupNode.IsSelected =
                            instanceRef != null && modeDeclarationGroup != null && instanceModeDeclarationGroups != null && instanceModeDeclarationGroups.SdId.Equals(modeDeclarationGroup.SdId) && instancePModeGroupInAtomicSwcInstanceRef != null &&
                            item.SdId.Equals(instancePModeGroupInAtomicSwcInstanceRef.SdId);
                    }

                    if (modeGroupNode.IsSelected != null && modeGroupNode.IsSelected.Value)
                    {
                        selectedModeGroupViewModel.SelectedTreeElements.Add(modeGroupNode);
                        selectedModeGroupViewModel.FocusedElement = modeGroupNode;
                    }
                }

                if (isModeSwitchPortInterface)
                {
                    // Ports are added to the tree only after their subtree is complete, and only
                    // if they carry a mode switch interface.
                    selectedModeGroupViewModel.Elements.Add(portNode);                    
                }
            }
        }

        /// <summary>
        /// Runs when the tree focus changes; user picks write a new reference, while focus changes
        /// made by this class are skipped once through the flag.
        /// </summary>
        void OnFocusedDataElementChanged(object sender, EventArgs e)
        {
            if (isFocuesChangedInternal)
            {
                isFocuesChangedInternal = false;
                return;
            }

            // Only a single selected mode group leaf replaces the reference. A port or interface
            // row is disabled in the tree, and if one still ends up selected the stored reference
            // is kept.
            if (selectedModeGroupViewModel.SelectedTreeElements.Count == 1 &&
                ((ReferrableTreeElementViewModel)selectedModeGroupViewModel.SelectedTreeElements[0]).Element is IModeDeclarationGroupPrototype)
            {
                // The true argument is passed to TrySetNew on every pick, so each pick starts
                // from a new reference and keeps no target or port from the previous one.
                if (Element.ModeGroupIref.TrySetNew(out var modeGroupRef, true))
                {
                    var refChanged = (ReferrableTreeElementViewModel)selectedModeGroupViewModel.SelectedTreeElements[0];
                    var modeDeclarationGroup = refChanged.Element as IModeDeclarationGroupPrototype;
                    modeGroupRef.TargetModeGroupRef.TrySet(modeDeclarationGroup);
                    // Found by walking two owner levels up from the picked leaf, leaf to interface
                    // to port; it stays null if that chain is broken.
                    var operationContext = default(IPortPrototype);
                    if(refChanged.Owner != null && refChanged.Owner.Owner != null)
                    {   
                        var portTeeElement = refChanged.Owner.Owner as ReferrableTreeElementViewModel;
                        if(portTeeElement != null)
                        {
                            var portElement = portTeeElement.Element as IPortPrototype;
                            if(portElement != null)
                            {
                                operationContext = portElement;
                            }
                        }
                    }
                    // The context port is set only when the group belongs to a mode switch
                    // interface and the pair was recorded while building the tree; otherwise the
                    // new reference keeps only its target group.
                    if (modeDeclarationGroup.Owner is IModeSwitchInterface &&
                        ContainsModeDeclarationGroup(modeDeclarationGroup, operationContext))
                    {
                        modeGroupRef.ContextPPortRef.TrySet((IContextPPortRef)operationContext);
                    }
                    // Raised by name so that the bound ModeGroupIref text shows the short name of
                    // the new target.
                    OnPropertyChanged("ModeGroupIref");
                }
            }
            OnPropertyChanged(() => ActivationInfo);
        }

        private bool ContainsModeDeclarationGroup(IModeDeclarationGroupPrototype modeDeclarationGroup, IPortPrototype port)
        {
            // Matches by SdId on both the group and the port, so the check does not rely on object
            // identity.
            return
                modeDeclarationGroups.Any(
                    t =>
                        t.ModeDeclarationGroup.SdId.Equals(modeDeclarationGroup.SdId) &&
                        t.Port.SdId.Equals(port.SdId));
        }

        private bool TryGetInstanceRefPropertyDescriptor(
            out ICreateablePropertyDescriptor<IPModeGroupInAtomicSwcInstanceRef> instanceRef)
        {
            // The property descriptor is always present on the element, so this always succeeds.
            instanceRef = Element.ModeGroupIref;
            return true;
        }

        /// <summary>
        /// Returns true whenever the descriptor exists, even if the reference it holds is null;
        /// callers must still check the returned value.
        /// </summary>
        private bool TryGetInstanceRef(out IPModeGroupInAtomicSwcInstanceRef instanceRef)
        {
            instanceRef = null;
            if (TryGetInstanceRefPropertyDescriptor(out var instanceRefPropertyDescriptor) &&
                instanceRefPropertyDescriptor != null)
            {
                instanceRef = instanceRefPropertyDescriptor.Value;
                return true;
            }
            return false;
        }

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();

            // The list and the tree must exist before InitSelectedElements runs, since it fills
            // both of them.
            this.modeDeclarationGroups = new List<ModeDeclarationGroupStruct>();

            selectedModeGroupViewModel = new FilteredTreeViewModel();
            selectedModeGroupViewModel.OnFocusedElementChanged += OnFocusedDataElementChanged;
            selectedModeGroupViewModel.ShowFilter = false;
            selectedModeGroupViewModel.IsExpanded = true;
            // Single browse selection allows only one picked leaf, which the focus handler's count
            // check relies on.
            selectedModeGroupViewModel.SelectionMode = SelectionMode.SingleBrowse;
            InitSelectedElements();
        }

        public override void BeforeClosingDialog()
        {
            // The handler is unsubscribed before the tree is dropped so the closed dialog no
            // longer reacts to tree events.
            selectedModeGroupViewModel.OnFocusedElementChanged -= OnFocusedDataElementChanged;
            selectedModeGroupViewModel = null;

            modeDeclarationGroups = null;
            if(deleteModeGroupIrefCommand != null)
            {
                deleteModeGroupIrefCommand.Dispose();
            }   
            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            // The field still holds the tab from the previous call here, so the tree is brought
            // back in line with the stored reference whenever the user leaves the Advanced tab.
            if (selectedTabItem != null && selectedTabItem.Name.Equals(ADVANCED_TAB_NAME))
            {
                OnChangedSelectedTreeElement();
            }
            selectedTabItem = SelectedTabItem;
            // An empty property name asks bindings to refresh every property.
            OnPropertyChanged(string.Empty);
            base.OnSelectedTabChange();
        }

        /// <summary>
        /// Finds the leaf for the stored reference by going port, then interface, then mode group;
        /// if any step fails, all selection in the tree is cleared.
        /// </summary>
        private void OnChangedSelectedTreeElement()
        {
            if (TryGetInstanceRef(out var instanceRef) && TryGetPortInterfaceElement(instanceRef, out var eventPortElement) &&
                TryGetElement(instanceRef, eventPortElement, out var runnableElement))
            {
                runnableElement.IsSelected = true;
                selectedModeGroupViewModel.SelectedTreeElements.Clear();
                selectedModeGroupViewModel.SelectedTreeElements.Add(runnableElement);
                // The flag is set only when this assignment changes the focused element; if it
                // stayed set, the next call of the handler, possibly a real user pick, would be
                // skipped.
                isFocuesChangedInternal = selectedModeGroupViewModel.FocusedElement != runnableElement;
                selectedModeGroupViewModel.FocusedElement = runnableElement;
            }
            else
            {
                foreach (var element in selectedModeGroupViewModel.Elements)
                {
                    // Only the top-level port rows are reset here; the mode group leaves below
                    // them keep their own selected state.
                    element.IsSelected = false;
                }
                selectedModeGroupViewModel.SelectedTreeElements.Clear();
                isFocuesChangedInternal = selectedModeGroupViewModel.FocusedElement != null;
                selectedModeGroupViewModel.FocusedElement = null;
            }
            OnPropertyChanged(() => ActivationInfo);
        }

        private bool TryGetPortTreeElement(IPModeGroupInAtomicSwcInstanceRef instanceRef,
            out ReferrableTreeElementViewModel portElement)
        {
            portElement = null;

            // The cast assumes every top-level row is a ReferrableTreeElementViewModel, which
            // InitSelectedElements guarantees by adding only port nodes of that type.
            foreach (ReferrableTreeElementViewModel atomicSwcInternalBehaviourElement in selectedModeGroupViewModel.Elements)
            {
                if (atomicSwcInternalBehaviourElement.Element is IPortPrototype &&
                    instanceRef != null && instanceRef.ContextPPortRef.Value != null)
                {
                    // Ports are matched by SdId against the context port of the stored reference.
                    if (atomicSwcInternalBehaviourElement.Element.SdId.Equals(
                        instanceRef.ContextPPortRef.Value.SdId))
                    {
                        portElement = atomicSwcInternalBehaviourElement;
                        return true;
                    }
                }
            }
            return false;
        }

        private bool TryGetPortInterfaceElement(IPModeGroupInAtomicSwcInstanceRef instanceRef,
            out ReferrableTreeElementViewModel interfaceElement)
        {
            interfaceElement = null;
            if (TryGetPortTreeElement(instanceRef, out var portElement) && portElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel atomicSwcInternalBehaviourElement in portElement.Children)
                {
                    if (atomicSwcInternalBehaviourElement.Element is IModeSwitchInterface &&
                        instanceRef != null && instanceRef.ContextPPortRef.Value != null)
                    {
                        // The interface row is matched against the interface of the stored context
                        // port, not against the port row's own element.
                        if (atomicSwcInternalBehaviourElement.Element.SdId.Equals(
                            instanceRef.ContextPPortRef.ValueAs<IPortPrototype>().GetInterface().SdId))
                        {
                            interfaceElement = atomicSwcInternalBehaviourElement;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool TryGetElement(IPModeGroupInAtomicSwcInstanceRef instanceRef,
            ReferrableTreeElementViewModel interfaceElement,
            out ReferrableTreeElementViewModel operation)
        {
            operation = null;
            if (interfaceElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel atomicSwcInternalBehaviourElement in interfaceElement.Children)
                {
                    if (atomicSwcInternalBehaviourElement.Element is IModeDeclarationGroupPrototype &&
                        instanceRef != null && instanceRef.TargetModeGroupRef.Value != null)
                    {
                        // The leaf is matched by SdId against the stored target group; with no
                        // target stored, no leaf is found and the caller clears the selection.
                        if (atomicSwcInternalBehaviourElement.Element.SdId.Equals(
                            instanceRef.TargetModeGroupRef.Value.SdId))
                        {
                            operation = atomicSwcInternalBehaviourElement;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Left empty, so changes to runnable properties trigger no refresh in this dialog.
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged()
        {
        }

        #endregion
    }
}
