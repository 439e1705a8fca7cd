/*
 * Edits which trigger, reached through a required port, an external-trigger event points to, using
 * a single-selection tree of required ports, their trigger interfaces and those interfaces'
 * triggers. Focusing a trigger in the tree makes a new instance reference on the element, holding
 * that trigger and, where the pair is known, the port above it. The delete command removes the
 * reference and clears the focus. A flag lets code change the focus without the focus handler
 * writing to the model. The list and tree exist only between BeforeOpeningDialog, which creates
 * them and subscribes the handler, and BeforeClosingDialog, which unsubscribes and drops them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;

using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// This class represents implementation of ViewModel (MVVM pattern) for a RTE Event depicting a trigger.
    /// Using of the "EntityType" attribute is required for assigning this dialog with its concerned entity.
    /// Using of the "License" attribute means that the dialog is dedicated to ExpertLicense only.
    /// </summary>
    [EntityType(typeof(IExternalTriggerOccurredEvent))]
    [License(torneTec.SystemDesk.Components.LicenseType.ExpertLicense)]
    public class ExternalTriggerOccurredEventViewModel : BaseRteEventViewModel<IExternalTriggerOccurredEvent, ExternalTriggerOccurredEventView>
    {
        /// <summary>
        /// Every (trigger, port) pair placed in the tree by InitSelectedTriggers; ContainsTrigger
        /// checks against it before a context port is stored.
        /// </summary>
        private List<TriggerIrefStruct> triggerIrefs;
        private FilteredTreeViewModel selectedTriggerViewModel;
        /// <summary>
        /// Set just before code assigns FocusedElement, so the next OnFocusedDataElementChanged
        /// call returns at once and resets it; if it were set when no event follows, the next real
        /// user choice would be ignored.
        /// </summary>
        private bool isFocuesChangedInternal;
        /// <summary>
        /// RelayCommand for remove action of the instance reference.
        /// </summary>
        private torneTec.SystemDesk.GuiFoundation.Helper.RelayCommand deleteTriggerIrefCommand;

        public ExternalTriggerOccurredEventViewModel()
            : base()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2000;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;

            this.DialogMinHeight = 560;
        }

        /// <summary>
        /// Gets the short name of the chosen trigger, if any, otherwise empty string.
        /// </summary>
        public string TriggerIref
        {
            get
            {
                // Empty when there is no instance reference, or when the reference has no target
                // trigger.
                return (Element.TriggerIref.Value != null && Element.TriggerIref.Value.TargetTriggerRef.Value != null) ? Element.TriggerIref.Value.TargetTriggerRef.Value.ShortName.Value : string.Empty;
            }
        }

        public FilteredTreeViewModel SelectedTriggerViewModel
        {
            get
            {
                return selectedTriggerViewModel;
            }
        }

        public ICommand DeleteTriggerIrefCommand
        {
            get
            {
                // Built on first use and kept; it can execute only while an instance reference
                // exists, and BeforeClosingDialog disposes it.
                return deleteTriggerIrefCommand ?? (deleteTriggerIrefCommand =
                    new torneTec.SystemDesk.GuiFoundation.Helper.RelayCommand(
                        new Action<object>(this.DeleteEventSourceRef),
                        new Predicate<object>(this.CanDeleteEventRource)));
            }
        }

        private void DeleteEventSourceRef(object obj)
        {
            Element.TriggerIref.Clear();

            // Clearing the focus fires the focus handler, so the flag keeps that change from being
            // taken as a user choice that writes a reference back.
            if (SelectedTriggerViewModel.FocusedElement != null)
            {
                this.isFocuesChangedInternal = true;
                SelectedTriggerViewModel.FocusedElement = null;
            }

            this.OnPropertyChanged(() => this.ActivationInfo);
        }

        private bool CanDeleteEventRource(object obj)
        {
            return Element.TriggerIref.Value != null;
        }

        private void InitSelectedTriggers()
        {
            this.selectedTriggerViewModel.Elements.Clear();
            // Only required ports are listed; port and interface nodes are disabled so only
            // trigger nodes can be picked.
            foreach (IAbstractRequiredPortPrototype prototype in this.GetPortPrototypes().OfType<IAbstractRequiredPortPrototype>())
            {
                bool triggerAdded = false;
                var tmpPrototype = new ReferrableTreeElementViewModel(prototype)
                { IsEnabled = false };
                if (prototype.GetInterface() is ITriggerInterface triggerInterface)
                {
                    ReferrableTreeElementViewModel tmpInterface = new ReferrableTreeElementViewModel(triggerInterface)
                    {
                        Owner = tmpPrototype,
                        IsEnabled = false
                    };
                    tmpPrototype.Children.Add(tmpInterface);
                    foreach (ITrigger trigger in triggerInterface.Triggers)
                    {
                        ReferrableTreeElementViewModel tmpTrigger = new ReferrableTreeElementViewModel(trigger) { Owner = tmpInterface };
                        tmpInterface.Children.Add(tmpTrigger);
                        // Pairs are recorded per port, so a trigger reached through two ports
                        // gives two entries.
                        triggerIrefs.Add(TriggerIrefStruct.Create(trigger, prototype));
                        triggerAdded = true;

                        if (TryGetTrigger(out IRTriggerInAtomicSwcInstanceRef triggerRef))
                        {
                            ITrigger concreteTrigger = triggerRef?.TargetTriggerRef.Value;
                            IAbstractRequiredPortPrototype concretePort = triggerRef?.ContextRPortRef.ValueAs<IAbstractRequiredPortPrototype>();
                            // A node is marked only when both the trigger and the context port
                            // match the stored reference by SdId, so the same trigger shown under
                            // another port stays unmarked.
                            tmpTrigger.IsSelected = (concreteTrigger != null) && trigger.SdId.Equals(concreteTrigger.SdId) && concretePort != null && prototype.SdId.Equals(concretePort.SdId);
                        }

                        // IsSelected is nullable; a null value is treated like false.
                        if (tmpTrigger.IsSelected != null)
                        {
                            if (tmpTrigger.IsSelected.Value)
                            {
                                this.SelectedTriggerViewModel.SelectedTreeElements.Add(tmpTrigger);
                                this.SelectedTriggerViewModel.FocusedElement = tmpTrigger;
                            }
                        }
                    }
                }

                // A port whose interface is not a trigger interface, or has no triggers, gets no
                // node.
                if (triggerAdded)
                {
                    this.SelectedTriggerViewModel.Elements.Add(tmpPrototype);
                }
            }
        }

        private void OnFocusedDataElementChanged(object sender, EventArgs e)
        {
            //ignore internal change
            if (isFocuesChangedInternal)
            {
                isFocuesChangedInternal = false;
                return;
            }

            // Writes only when exactly one trigger node is selected and a fresh reference could be
            // created on the element.
            if (SelectedTriggerViewModel.SelectedTreeElements.Count == 1 && SelectedTriggerViewModel.SelectedTreeElements[0] is ReferrableTreeElementViewModel triggerElement && triggerElement.Element is ITrigger trigger && Element.TriggerIref.TrySetNew(out IRTriggerInAtomicSwcInstanceRef triggerRef, true))
            {
                triggerRef.TargetTriggerRef.TrySet(trigger);

                IPortPrototype port = null;
                // The tree is port, then interface, then trigger, so the trigger node's
                // grandparent holds the port.
                if (triggerElement.Owner?.Owner is ReferrableTreeElementViewModel portElement)
                {
                    if (portElement.Element is IPortPrototype prototype)
                    {
                        port = prototype;
                    }
                }

                // The context port is stored only for a pair that InitSelectedTriggers registered.
                if (trigger.Owner is ITriggerInterface && ContainsTrigger(trigger, port))
                {
                    triggerRef.ContextRPortRef.TrySet(port);
                }

                this.OnPropertyChanged("TriggerIref");
            }

            // Raised even when nothing was written, such as after focus moves to nothing.
            this.OnPropertyChanged(() => this.ActivationInfo);
        }

        private bool ContainsTrigger(ITrigger trigger, IPortPrototype port)
        {
            // Matches by SdId, not by object identity.
            return this.triggerIrefs.Any(t => t.Trigger.SdId.Equals(trigger.SdId) && t.Port.SdId.Equals(port.SdId));
        }

        /// <summary>
        /// Returns true whenever the element exists, even if the descriptor holds no reference yet.
        /// </summary>
        private bool TryGetTriggerRefPropertyDescriptor(out ICreateablePropertyDescriptor<IRTriggerInAtomicSwcInstanceRef> triggerRef)
        {
            triggerRef = null;
            if (Element != null)
            {
                triggerRef = Element.TriggerIref;
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the element exists and its descriptor holds a reference.
        /// </summary>
        private bool TryGetTrigger(out IRTriggerInAtomicSwcInstanceRef triggerRef)
        {
            triggerRef = null;
            if (this.TryGetTriggerRefPropertyDescriptor(out ICreateablePropertyDescriptor<IRTriggerInAtomicSwcInstanceRef> triggerRefProperty))
            {
                triggerRef = triggerRefProperty?.Value;
                return triggerRef != null;
            }

            return false;
        }

        #region abstract methods implementations

        public override void BeforeOpeningDialog()
        {
            // Base setup runs first, so Element is ready before the tree is built from it.
            base.BeforeOpeningDialog();

            this.triggerIrefs = new List<TriggerIrefStruct>();
            this.selectedTriggerViewModel = new FilteredTreeViewModel();

            //FilteredTree
            this.SelectedTriggerViewModel.OnFocusedElementChanged += OnFocusedDataElementChanged;
            this.SelectedTriggerViewModel.ShowFilter = false;
            this.SelectedTriggerViewModel.IsExpanded = true;
            this.SelectedTriggerViewModel.SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Single;
            InitSelectedTriggers();
        }

        public override void BeforeClosingDialog()
        {
            // Unsubscribed before the tree is dropped, so no event reaches a handler whose tree
            // field is null.
            selectedTriggerViewModel.OnFocusedElementChanged -= OnFocusedDataElementChanged;
            this.selectedTriggerViewModel = null;
            this.triggerIrefs = null;

            if (null != deleteTriggerIrefCommand)
            {
                deleteTriggerIrefCommand.Dispose();
            }


            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            // selectedTabItem still holds the tab shown before the switch here, so the tree is
            // brought back in line with the stored reference when the user leaves the advanced
            // tab.
            if (this.selectedTabItem != null && this.selectedTabItem.Name.Equals(ADVANCED_TAB_NAME))
            {
                OnChangedSelectedTreeElement();
            }

            this.selectedTabItem = this.SelectedTabItem;
            // An empty property name tells WPF bindings that every property changed.
            this.OnPropertyChanged(string.Empty);

            base.OnSelectedTabChange();
        }

        private void OnChangedSelectedTreeElement()
        {
            // The stored reference is traced down the tree by SdId: port node, then interface
            // node, then trigger node; any miss falls to the else branch.
            if (this.TryGetTrigger(out IRTriggerInAtomicSwcInstanceRef triggerRef) && this.TryGetPortInterfaceElement(triggerRef, out ReferrableTreeElementViewModel treeInterfaceElement) && this.TryGetTriggerElement(triggerRef, treeInterfaceElement, out ReferrableTreeElementViewModel treeTriggerElement))
            {
                treeTriggerElement.IsSelected = true;
                this.SelectedTriggerViewModel.SelectedTreeElements.Clear();
                this.SelectedTriggerViewModel.SelectedTreeElements.Add(treeTriggerElement);
                // The handler fires only when the focus really changes, so the flag is set only
                // then; if the node is already focused, the flag stays false.
                this.isFocuesChangedInternal = SelectedTriggerViewModel.FocusedElement != treeTriggerElement;
                SelectedTriggerViewModel.FocusedElement = treeTriggerElement;
            }
            else
            {
                // Only top-level port nodes are unmarked here; child nodes keep their own
                // IsSelected.
                foreach (var viewModel in this.SelectedTriggerViewModel.Elements)
                {
                    viewModel.IsSelected = false;
                }

                this.SelectedTriggerViewModel.SelectedTreeElements.Clear();
                // Set only when something is focused, since only then does the handler fire.
                this.isFocuesChangedInternal = this.SelectedTriggerViewModel.FocusedElement != null;
                this.SelectedTriggerViewModel.FocusedElement = null;
            }

            this.OnPropertyChanged(() => this.ActivationInfo);
        }

        private bool TryGetPortTreeElement(IRTriggerInAtomicSwcInstanceRef instanceRef, out ReferrableTreeElementViewModel portElement)
        {
            portElement = null;
            foreach (ReferrableTreeElementViewModel tree in this.SelectedTriggerViewModel.Elements)
            {
                // Only top-level nodes are searched; a reference without a context port never
                // matches.
                if (tree.Element is IPortPrototype && instanceRef != null && instanceRef.ContextRPortRef.Value != null)
                {
                    if (tree.Element.SdId.Equals(instanceRef.ContextRPortRef.Value.SdId))
                    {
                        portElement = tree;
                        return true;
                    }
                }
            }
            return false;
        }

        private bool TryGetPortInterfaceElement(IRTriggerInAtomicSwcInstanceRef instanceRef, out ReferrableTreeElementViewModel interfaceElement)
        {

            interfaceElement = null;
            if (TryGetPortTreeElement(instanceRef, out ReferrableTreeElementViewModel portElement) && portElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel tree in portElement.Children)
                {
                    if (tree.Element is ITriggerInterface && instanceRef != null && instanceRef.ContextRPortRef.Value != null)
                    {
                        // The interface node is matched against the interface of the referenced
                        // port, not read from the reference itself.
                        if (tree.Element.SdId.Equals(instanceRef.ContextRPortRef.ValueAs<IPortPrototype>().GetInterface().SdId))
                        {
                            interfaceElement = tree;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private bool TryGetTriggerElement(IRTriggerInAtomicSwcInstanceRef instanceRef, ReferrableTreeElementViewModel interfaceElement, out ReferrableTreeElementViewModel triggerElement)
        {
            triggerElement = null;
            // The caller reaches this only after TryGetPortInterfaceElement succeeded, so
            // interfaceElement is not null.
            if (interfaceElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel tree in interfaceElement.Children)
                {
                    if (tree.Element is ITrigger && instanceRef != null && instanceRef.TargetTriggerRef.Value != null)
                    {
                        if (tree.Element.SdId.Equals(instanceRef.TargetTriggerRef.Value.SdId))
                        {
                            triggerElement = tree;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Left empty: nothing in this dialog depends on runnable properties.
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged() {}

        #endregion

    }
}
