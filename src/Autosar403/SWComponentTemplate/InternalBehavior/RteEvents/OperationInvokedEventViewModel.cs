/*
 * Backs the dialog that picks which provided client-server operation triggers an
 * OperationInvokedEvent. Before opening, it builds a single-selection tree of provided ports,
 * their client-server interfaces and their operations. It preselects the node the event's instance
 * reference points to and records every operation/port pair it adds. When the user focuses one
 * operation, the focus handler writes a fresh instance reference holding that operation and its
 * port. The isFocuesChangedInternal flag makes the handler skip one code-driven focus change. When
 * the previously recorded tab is the advanced tab, the tree selection is resynchronised from the
 * stored reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using POperationInAtomicSwcInstanceRefSubtypes = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.POperationInAtomicSwcInstanceRefSubtypes;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// ViewModel for RteEvent of type 'OperationInvokedEvent'.
    /// </summary>
    [EntityTypeAttribute(typeof(IOperationInvokedEvent))]
    [License(torneTec.SystemDesk.Components.LicenseType.SystemDeskAUTOSARClassicAdvanced)]
    public class OperationInvokedEventViewModel : BaseRteEventViewModel<IOperationInvokedEvent, OperationInvokedEventView>
    {
        #region Fields

        /// <summary>
        /// Tree of port, interface and operation nodes. It is created in BeforeOpeningDialog and
        /// set to null in BeforeClosingDialog, so members that use it only work between those two
        /// calls.
        /// </summary>
        private torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.FilteredTreeViewModel selectedOperationViewModel;
        /// <summary>
        /// Armed just before code itself changes FocusedElement, so the next
        /// OnFocusedDataElementChanged call returns early instead of rewriting the reference; the
        /// handler resets it when it does so.
        /// </summary>
        private bool isFocuesChangedInternal;
        private RelayCommand deleteOperationRrefCommand;
        /// <summary>
        /// Every operation/port pair placed in the tree. ContainsOperation checks it before a port
        /// is written into the instance reference.
        /// </summary>
        private List<ClientServerOperationStruct> clientServerOperations;
        #endregion

        #region Constructor

        public OperationInvokedEventViewModel()
            : base()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2030;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
            this.DialogMinHeight = 560;
        }

        #endregion

        /// <summary>
        /// Short name of the referenced operation, or empty when there is no instance reference or
        /// it has no target operation; the context port is not part of the text.
        /// </summary>
        public string OperationIref
        {
            get
            {
                if (this.Element.OperationIref.Value == null || this.Element.OperationIref.Value.TargetProvidedOperationRef.Value == null)
                {
                    return string.Empty;
                }

                return this.Element.OperationIref.Value.TargetProvidedOperationRef.Value.ShortName.Value;

            }
        }

        public FilteredTreeViewModel SelectedOperationViewModel
        {
            get { return this.selectedOperationViewModel; }
        }


        /// <summary>
        /// Created lazily on first access and disposed in BeforeClosingDialog; it can execute only
        /// while an instance reference is stored.
        /// </summary>
        public ICommand DeleteOperationIrefCommand
        {
            get { return this.deleteOperationRrefCommand ?? (this.deleteOperationRrefCommand = new RelayCommand(this.DeleteOperationRef, this.CanDeleteOperationRef)); }
        }

        /// <summary>
        /// Execute 'Delete operation reference' command.
        /// </summary>
        /// <param name="obj">The command parameter.</param>
        private void DeleteOperationRef(object obj)
        {
            // The reference is removed first; clearing the tree focus afterwards arms the internal
            // flag, so the resulting focus change does not recreate the reference just deleted.
            this.Element.OperationIref.Clear();
            if (this.SelectedOperationViewModel.FocusedElement != null)
            {
                this.isFocuesChangedInternal = true;
                this.SelectedOperationViewModel.FocusedElement = null;
            }

            OnPropertyChanged(() => ActivationInfo);
        }

        /// <summary>
        /// Check if 'Delete operation reference' command can be executed.
        /// </summary>
        /// <param name="obj">The command parameter.</param>
        /// <returns><b>True</b> if the command can be executed; otherwise <b>false</b>.</returns>
        private bool CanDeleteOperationRef(object obj)
        {
            return this.Element.OperationIref.Value != null;
        }

        /// <summary>
        /// Initialize the selected data elements.
        /// </summary>
        private void InitSelectedDataElements()
        {
            // Only the top-level nodes are cleared here; clientServerOperations starts empty
            // because BeforeOpeningDialog creates a new list right before this call.
            this.SelectedOperationViewModel.Elements.Clear();
            // Only provided ports are listed, so required ports never appear as choices.
            foreach (var port in this.GetPortPrototypes().OfType<IAbstractProvidedPortPrototype>())
            {
                bool canAddPort = false;
                var portViewModel = new ReferrableTreeElementViewModel(port);
                // Port and interface nodes are disabled, which leaves operation nodes as the only
                // selectable entries.
                portViewModel.IsEnabled = false;
                if (port.GetInterface() is IClientServerInterface clientServerInterface)
                {
                    var interfaceViewModel = new ReferrableTreeElementViewModel(clientServerInterface);
                    interfaceViewModel.Owner = portViewModel;
                    interfaceViewModel.IsEnabled = false;
                    portViewModel.Children.Add(interfaceViewModel);

                    foreach (var operation in clientServerInterface.Operations)
                    {
                        var operationViewModel = new ReferrableTreeElementViewModel(operation);
                        operationViewModel.Owner = interfaceViewModel;
                        interfaceViewModel.Children.Add(operationViewModel);
                        this.clientServerOperations.Add(ClientServerOperationStruct.Create(operation, port));
                        canAddPort = true;

                        // TryGetOperation returns true whenever the descriptor exists, even if no
                        // reference is stored; the null-conditional reads then leave both triggers
                        // null and the comparison false.
                        if (this.TryGetOperation(out IPOperationInAtomicSwcInstanceRef operationInstanceRef))
                        {
                            var triggerOperation = operationInstanceRef?.TargetProvidedOperationRef.Value;
                            var triggerPort = operationInstanceRef?.ContextPPortRef.ValueAs<IPortPrototype>();

                            operationViewModel.IsSelected = (triggerOperation != null
                                                                  && triggerOperation.SdId.Equals(operation.SdId)
                                                                  && triggerPort != null
                                                                  && port.SdId.Equals(triggerPort.SdId));
                        }
                        // IsSelected is nullable; only an explicit true adds the node to the
                        // selection and focuses it.
                        if (operationViewModel.IsSelected.HasValue)
                        {
                            if (operationViewModel.IsSelected.Value)
                            {
                                this.SelectedOperationViewModel.SelectedTreeElements.Add(operationViewModel);
                                this.SelectedOperationViewModel.FocusedElement = operationViewModel;
                            }
                        }
                    }
                }

                // A port is added only if its interface is client-server and has at least one
                // operation, so empty branches never show.
                if (canAddPort)
                {
                    this.SelectedOperationViewModel.Elements.Add(portViewModel);
                }
            }
        }

        /// <summary>
        /// Occurres when the focused data element has been changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        void OnFocusedDataElementChanged(object sender, EventArgs e)
        {
            // ignore if is readonly property.
            if (IsReadOnly)
            {
                return;
            }

            // A focus change made by this class is consumed here and the flag is reset, so the
            // next user change is handled normally.
            if (this.isFocuesChangedInternal)
            {
                this.isFocuesChangedInternal = false;
                return;
            }

            // Only a single selected operation replaces the reference; any other focus keeps the
            // stored one.
            if (this.SelectedOperationViewModel.SelectedTreeElements.Count == 1 && ((ReferrableTreeElementViewModel)this.SelectedOperationViewModel.SelectedTreeElements[0]).Element is IClientServerOperation)
            {
                // A new instance reference is set on OperationIref; if TrySetNew fails, the stored
                // reference stays as it was.
                if (this.Element.OperationIref.TrySetNew(out IPOperationInAtomicSwcInstanceRef instanceRef, true))
                {
                    var operation = (ReferrableTreeElementViewModel)this.SelectedOperationViewModel.SelectedTreeElements[0];

                    if (operation.Element is IClientServerOperation selectedItem)
                    {
                        instanceRef.TargetProvidedOperationRef.TrySet(selectedItem);
                        IPortPrototype port = null;
                        // The port is found two levels up, operation → interface → port, which
                        // matches how InitSelectedDataElements nests the nodes.
                        if (operation.Owner?.Owner != null
                             && operation.Owner.Owner is ReferrableTreeElementViewModel portElement)
                        {
                            if (portElement.Element is IPortPrototype portPrototype)
                            {
                                port = portPrototype;
                            }
                        }
                        // The port is written only when this operation/port pair was recorded
                        // while building the tree; otherwise the new reference holds just the
                        // target operation.
                        if (selectedItem.Owner is IClientServerInterface
                            && ContainsOperation(selectedItem, port))
                        {
                            instanceRef.ContextPPortRef.TrySet((POperationInAtomicSwcInstanceRefSubtypes.IContextPPortRef)port);
                        }
                        this.OnPropertyChanged("OperationIref");
                    }
                }
            }
            // ActivationInfo is refreshed on every non-skipped focus change, whether or not the
            // reference was rewritten.
            OnPropertyChanged(() => ActivationInfo);
        }

        /// <summary>
        /// True when a recorded pair matches both the operation and the port by SdId; the pairs
        /// come from clientServerOperations.
        /// </summary>
        private bool ContainsOperation(IClientServerOperation trigger, IPortPrototype port)
        {
            return this.clientServerOperations.Any(t => t.ClientServerOperation.SdId.Equals(trigger.SdId) && t.Port.SdId.Equals(port.SdId));
        }

        /// <summary>
        /// Try to get the property descriptor of the operation reference.
        /// </summary>
        /// <param name="operationRef">The reference to operation</param>
        /// <returns><b>True</b> when the property descriptor could be found; otherwise <b>false</b>.</returns>
        private bool TryGetOperationPropertyDescriptor(out ICreateablePropertyDescriptor<IPOperationInAtomicSwcInstanceRef> operationRef)
        {
            // The descriptor is always returned with true, so TryGetOperation's result depends
            // only on its null check.
            operationRef = Element.OperationIref;
            return true;
        }

        /// <summary>
        /// Returns true with the descriptor's current value when the descriptor exists; that value
        /// can still be null, so callers must check it.
        /// </summary>
        private bool TryGetOperation(out IPOperationInAtomicSwcInstanceRef operationRef)
        {
            operationRef = null;
            if (this.TryGetOperationPropertyDescriptor(out var operationProps))
            {
                if (operationProps is not null)
                {
                    operationRef = operationProps.Value;
                    return true;
                }
            }
            return false;
        }

        #region Overrides

        /// <summary>
        /// This method is called while the view is instantiating but before opening the view.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            // Order matters here: the list and tree are created and the handler is subscribed
            // before InitSelectedDataElements fills them and sets the initial focus.
            this.clientServerOperations = new();
            selectedOperationViewModel = new FilteredTreeViewModel();
            this.SelectedOperationViewModel.OnFocusedElementChanged += this.OnFocusedDataElementChanged;
            this.SelectedOperationViewModel.ShowFilter = false;
            this.SelectedOperationViewModel.IsExpanded = true;
            // Single selection ensures the focus handler sees at most one selected element.
            this.SelectedOperationViewModel.SelectionMode = SelectionMode.Single;
            this.InitSelectedDataElements();
        }

        /// <summary>
        /// This method is called before the DataContext and all Forms are disposed - means before saving any data if applicable.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // The handler is detached before the tree is dropped; the command is disposed only if
            // DeleteOperationIrefCommand was ever read.
            this.SelectedOperationViewModel.OnFocusedElementChanged -= this.OnFocusedDataElementChanged;
            selectedOperationViewModel = null;
            clientServerOperations = null;
            if (deleteOperationRrefCommand != null)
            {
                deleteOperationRrefCommand.Dispose();
            }
            base.BeforeClosingDialog();
        }
        protected override void OnSelectedTabChange()
        {
            // selectedTabItem still holds the previously recorded tab here, so the resync runs
            // when that tab was the advanced one; the field is updated to the current tab just
            // after.
            if (selectedTabItem != null && selectedTabItem.Name.Equals(ADVANCED_TAB_NAME))
            {
                OnChangedSelectedTreeElement();
            }
            this.selectedTabItem = this.SelectedTabItem;
            // An empty property name raises change notification for all bound properties.
            OnPropertyChanged(String.Empty);
            base.OnSelectedTabChange();
        }

        private void OnChangedSelectedTreeElement()
        {
            // Walks port, then interface, then operation node for the stored reference; all three
            // must be found, or the selection is cleared instead.
            if (this.TryGetOperation(out IPOperationInAtomicSwcInstanceRef operationRef)
                && this.TryGetPortInterfaceElement(operationRef, out ReferrableTreeElementViewModel portInterfaceElement)
                && this.TryGetOperationElement(operationRef, portInterfaceElement, out ReferrableTreeElementViewModel operationElement))
            {
                operationElement.IsSelected = true;
                this.SelectedOperationViewModel.SelectedTreeElements.Clear();
                this.SelectedOperationViewModel.SelectedTreeElements.Add(operationElement);
                // The flag is armed only when the focus will actually move to a different node.
                this.isFocuesChangedInternal = this.SelectedOperationViewModel.FocusedElement == operationElement ? false : true;
                this.SelectedOperationViewModel.FocusedElement = operationElement;
            }
            else
            {
                // clear any operation selection
                foreach (ITreeElementViewModel item in this.SelectedOperationViewModel.Elements)
                {
                    item.IsSelected = false;
                }

                this.SelectedOperationViewModel.SelectedTreeElements.Clear();
                // The flag is armed only when there is a focused node to clear.
                this.isFocuesChangedInternal = this.SelectedOperationViewModel.FocusedElement != null;
                this.SelectedOperationViewModel.FocusedElement = null;
            }

            OnPropertyChanged(() => ActivationInfo);
        }

        /// <summary>
        /// Finds the top-level port node whose SdId equals the reference's context port; returns
        /// false when the reference or its port is null.
        /// </summary>
        private bool TryGetPortTreeElement(IPOperationInAtomicSwcInstanceRef instanceRef, out ReferrableTreeElementViewModel portElement)
        {
            portElement = null;
            // The cast in the loop holds because InitSelectedDataElements adds only
            // ReferrableTreeElementViewModel nodes at the top level.
            foreach (ReferrableTreeElementViewModel item in this.SelectedOperationViewModel.Elements)
            {
                if (item.Element is IPortPrototype portPrototype && instanceRef is not null && instanceRef.ContextPPortRef.Value != null)
                {
                    if (portPrototype.SdId.Equals(instanceRef.ContextPPortRef.Value.SdId))
                    {
                        portElement = item;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the interface node under the matching port node. The node is compared with the
        /// interface of the referenced port, found through ContextPPortRef.
        /// </summary>
        private bool TryGetPortInterfaceElement(IPOperationInAtomicSwcInstanceRef instanceRef, out ReferrableTreeElementViewModel interfaceElement)
        {
            interfaceElement = null;
            if (this.TryGetPortTreeElement(instanceRef, out ReferrableTreeElementViewModel portElement) && portElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel item in portElement.Children)
                {
                    if (item.Element is IClientServerInterface clientServerInterface && instanceRef is not null && instanceRef.ContextPPortRef.Value != null)
                    {
                        if (clientServerInterface.SdId.Equals(instanceRef.ContextPPortRef.ValueAs<IPortPrototype>().GetInterface().SdId))
                        {
                            interfaceElement = item;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// interfaceElement is non-null here because the caller's &amp;&amp; chain reaches this
        /// only after TryGetPortInterfaceElement succeeds; the operation is matched by SdId of
        /// TargetProvidedOperationRef.
        /// </summary>
        private bool TryGetOperationElement(IPOperationInAtomicSwcInstanceRef instanceRef, ReferrableTreeElementViewModel interfaceElement, out ReferrableTreeElementViewModel operation)
        {
            operation = null;
            if (interfaceElement.HasChildren)
            {
                foreach (ReferrableTreeElementViewModel item in interfaceElement.Children)
                {
                    if (item.Element is IClientServerOperation clientServerOperation && instanceRef is not null && instanceRef.TargetProvidedOperationRef.Value != null)
                    {
                        if (clientServerOperation.SdId.Equals(instanceRef.TargetProvidedOperationRef.Value.SdId))
                        {
                            operation = item;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        protected override void RefreshAfterRunnablePropertiesChanged()
        {
        }
        #endregion
    }
}
