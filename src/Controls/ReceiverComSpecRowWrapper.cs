using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System.Windows;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    #region Base class

    /// <summary>
    /// Base class for rows representing a receiver commmunication specifications.
    /// It implements the interface between the GUI and the receiver communication specification models.
    /// </summary>
    abstract class ReceiverComSpecRowWrapper : ComSpecRowWrapper
    {
        #region Base class methods

        /// <summary>
        /// Gets the represented receiver communication specification model. Only implemented by derived classes.
        /// </summary>
        /// <returns>The represented receiver communication specification model.</returns>
        protected internal abstract IReceiverComSpec GetReceiverComSpec();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="port">The used port.</param>
        /// <param name="de">The used data element.</param>
        /// <param name="view">The owning grid view.</param>
        protected ReceiverComSpecRowWrapper(IPortPrototype port, IVariableDataPrototype de, ComSpecGridControlViewModel view)
            : base(port, view)
        {
            // The commands are created before the data element is assigned; their can-execute
            // methods do not read DataElement, so this order is not significant for them.
            this.SelectExternalReplacementRefCommand = new RelayCommand(this.SelectExternalReplacementRef, this.CanSelectExternalReplacementRef);
            this.DeleteExternalReplacementRefCommand = new RelayCommand(this.DeleteExternalReplacementRef, this.CanDeleteExternalReplacementRef);
            this.AddNetworkRepresentationCommand = new RelayCommand(this.AddNetworkRepresentation, this.CanAddNetworkRepresentation);
            this.DeleteNetworkRepresentationCommand = new RelayCommand(this.DeleteNetworkRepresentation, this.CanDeleteNetworkRepresentation);
            this.PropertiesNetworkRepresentationCommand = new RelayCommand(this.PropertiesNetworkRepresentation, this.CanPropertiesNetworkRepresentation);
            this.DataElement = de;
        }

        #endregion

        #region IReceiverComSpec members

        /// <summary>
        /// Gets the represented interface element model.
        /// </summary>
        /// <returns>The represented interface element model.</returns>
        protected internal override IIdentifiable GetInterfaceElement()
        {
            return this.DataElement;
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // The data element is released after the base disposal; GetInterfaceElement returns
            // null from this point on.
            this.DataElement = null;

            ((torneTec.SystemDesk.GuiFoundation.Helper.RelayCommand)this.SelectExternalReplacementRefCommand).Dispose();
            ((torneTec.SystemDesk.GuiFoundation.Helper.RelayCommand)this.DeleteExternalReplacementRefCommand).Dispose();
            ((torneTec.SystemDesk.GuiFoundation.Helper.RelayCommand)this.AddNetworkRepresentationCommand).Dispose();
            ((torneTec.SystemDesk.GuiFoundation.Helper.RelayCommand)this.DeleteNetworkRepresentationCommand).Dispose();
            ((torneTec.SystemDesk.GuiFoundation.Helper.RelayCommand)this.PropertiesNetworkRepresentationCommand).Dispose();
        }

        #endregion

        #region IReceiverComSpecRow members

        /// <summary>
        /// Gets the init value of the data element.
        /// </summary>
        public abstract string InitValue { get; }

        /// <summary>
        /// Gets a value indicating if <see cref="InitValue"/> can be set.
        /// </summary>
        public virtual bool InitValueEnabled => false;

        /// <summary>
        /// Gets a value indicating if the command to directly enter a new local init value is visible.
        /// </summary>
        public virtual Visibility NewLocalInitValueVisible
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a value indicating if the command to select an init value is visible.
        /// </summary>
        public virtual Visibility SelectInitValueVisible
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a value indicating if the command to delete the local or external init values is visible.
        /// </summary>
        public virtual Visibility DeleteInitValueVisible
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a value indicating if the command to open the properties of external init values via the Properties dialog is visible.
        /// </summary>
        public virtual Visibility PropertiesInitValueVisible
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets or sets the queue length of the element.
        /// </summary>
        public virtual uint? QueueLength
        {
            // The base row has no queue length; the setter ignores values so that derived rows
            // without this field can share the grid columns.
            get => null;
            set
            {
            }
        }

        /// <summary>
        /// Gets a value indicating if <see cref="QueueLength"/> can be set.
        /// </summary>
        public virtual bool QueueLengthEnabled => false;

        /// <summary>
        /// Gets the filter of the element.
        /// </summary>
        public virtual string Filter => null;

        /// <summary>
        /// Gets a value indicating if the command to add a new filter is visible.
        /// </summary>
        public virtual Visibility AddFilterVisible
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a value indicating if the command to open the properties of filter via the Properties dialog is visible.
        /// </summary>
        public virtual Visibility PropertiesFilterVisible
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a value indicating if <see cref="Filter"/> can be set.
        /// </summary>
        public virtual bool FilterEnabled => false;

        /// <summary>
        /// Gets or sets the alive timeout as a string.
        /// </summary>
        public virtual string AliveTimeout
        {
            // Derived rows that support an alive timeout override both this property and
            // AliveTimeoutEnabled; the base setter discards input.
            get => null;
            set
            {
            }
        }

        /// <summary>
        /// Gets a value indicating if <see cref="AliveTimeout"/> can be set.
        /// </summary>
        public virtual bool AliveTimeoutEnabled => false;

        /// <summary>
        /// Gets or sets the maxDeltaCounterInit value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public string MaxDeltaCounterInit
        {
            get
            {
                // Every accessor checks for a missing communication specification, because rows
                // may exist for port and data element pairs that have none yet.
                if (this.GetReceiverComSpec() == null)
                {
                    return null;
                }

                // MaxDeltaCounterInit is held as a nested value element, so a missing element
                // reads as null rather than as zero.
                if (this.GetReceiverComSpec().MaxDeltaCounterInit.Value != null)
                {
                    return this.GetReceiverComSpec().MaxDeltaCounterInit.Value.ReadableContent();
                }
                return null;
            }
            set
            {
                if (this.GetReceiverComSpec() == null)
                {
                    return;
                }

                // The value element is created on first write so that TrySetReadableContent has a
                // target; a failed parse can therefore leave an empty element behind.
                if (this.GetReceiverComSpec().MaxDeltaCounterInit.Value == null)
                {
                    // Passing false to SetNew is used throughout this class when an element is
                    // first created.
                    this.GetReceiverComSpec().MaxDeltaCounterInit.SetNew(false);
                }

                this.GetReceiverComSpec().MaxDeltaCounterInit.Value.TrySetReadableContent(value);
            }
        }

        /// <summary>
        /// Gets or sets the maxNoNewOrRepeatedData value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public uint? MaxNoNewOrRepeatedData
        {
            get
            {
                if (this.GetReceiverComSpec() != null)
                {
                    return this.GetReceiverComSpec().MaxNoNewOrRepeatedData.Value;
                }
                return null;
            }
            set
            {
                if (this.GetReceiverComSpec() == null)
                {
                    return;
                }

                // TrySet may reject the value; the getter then keeps returning the previous model
                // value.
                this.GetReceiverComSpec().MaxNoNewOrRepeatedData.TrySet(value);
            }
        }

        /// <summary>
        /// Gets or sets the syncCounterInit value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public uint? SyncCounterInit
        {
            get
            {
                if (this.GetReceiverComSpec() != null)
                {
                    return this.GetReceiverComSpec().SyncCounterInit.Value;
                }
                return null;
            }
            set
            {
                if (this.GetReceiverComSpec() == null)
                {
                    return;
                }

                this.GetReceiverComSpec().SyncCounterInit.TrySet(value);
            }
        }

        /// <summary>
        /// Gets or sets the handleOutOfRange value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public HandleOutOfRangeEnum HandleOutOfRange
        {
            get
            {
                if (this.GetReceiverComSpec() != null)
                {
                    return this.GetReceiverComSpec().HandleOutOfRange.Value;
                }
                // Without a communication specification the grid shows NONE, and the setter
                // ignores any change.
                return HandleOutOfRangeEnum.NONE;
            }
            set
            {
                if (this.GetReceiverComSpec() == null)
                {
                    return;
                }

                this.GetReceiverComSpec().HandleOutOfRange.TrySet(value);
                // An empty property name raises change notification for every property, so the
                // replacement-ref visibility and can-execute states that depend on
                // HandleOutOfRange are refreshed together.
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Gets the command to select the referenced data element for a 'REPLACE WITH' replacement strategy.
        /// </summary>
        public ICommand SelectExternalReplacementRefCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating if the command to select the referenced data element can be executed.
        /// </summary>
        /// <param name="unused">Unused parameter.</param>
        /// <returns>True, if the command can be executed. Otherwise false.</returns>
        private bool CanSelectExternalReplacementRef(object unused)
        {
            if (!this.ownerView.IsNotReadOnly) return false;
            // ComSpecExists is checked before the model is touched, so
            // SelectExternalReplacementRef can read the communication specification without a null
            // check.
            if (!this.ComSpecExists) return false;
            // Selecting a replacement variable only makes sense for the REPLACE strategy; for any
            // other strategy the command is disabled and its button hidden through
            // SelectExternalReplacementRefVisible.
            if (this.HandleOutOfRange != HandleOutOfRangeEnum.REPLACE) return false;
            // The selection dialog is built from the owning atomic component, so ports owned by
            // any other kind of component cannot offer a replacement variable.
            return this.port.Owner is IAtomicSwComponentType;
        }

        /// <summary>
        /// Executes the command to select the referenced data element.
        /// </summary>
        /// <param name="unused">Unused parameter.</param>
        private void SelectExternalReplacementRef(object unused)
        {
            IReceiverComSpec receiverComSpec = this.GetReceiverComSpec();

            ExternalReplacementRefViewModel selectionView = new ExternalReplacementRefViewModel(this.port.Owner as IAtomicSwComponentType);
            selectionView.FilteredTreeViewModel.SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Single;
            selectionView.ShowPropertyView = true;
            selectionView.FilteredTreeViewModel.IsExpanded = true;
            // Only one element is preselected: a local variable reference takes precedence over an
            // instance reference, mirroring the order used by ExternalReplacementRef.
            List<IBaseElement> preSelection = new List<IBaseElement>();
            IVariableAccess externalReplacement = receiverComSpec.ReplaceWith.Value;
            if (externalReplacement != null && externalReplacement.AccessedVariable.Value != null)
            {
                IAutosarVariableRef autosarVariableRef = externalReplacement.AccessedVariable.Value;
                if (autosarVariableRef.LocalVariableRef.Value != null)
                {
                    preSelection.Add(autosarVariableRef.LocalVariableRef.Value);
                }
                else if (autosarVariableRef.AutosarVariableIref.Value != null &&
                         autosarVariableRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
                {
                    preSelection.Add(autosarVariableRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value);
                }
            }

            // The model is changed only when the dialog returns true; cancelling or closing leaves
            // the existing replacement untouched.
            if (this.ownerView.OwnerView.DialogManager.ShowSelectionDialog(
                    selectionView,
                    new SelectionDialogConfiguration<IVariableDataPrototype>
                    {
                        PreSelectedElements = preSelection
                    }) == true)
            {
                // With single selection mode only the first selected element is used; a selection
                // that is not a variable data prototype leaves the model unchanged but still
                // raises change notification below.
                IVariableDataPrototype selectedDataPrototype = selectionView.GetSelectedElements().FirstOrDefault() as IVariableDataPrototype;
                if (selectedDataPrototype != null)
                {
                    // A prototype owned by an internal behavior is a local variable and is stored
                    // as a plain local reference; any other prototype must be addressed through a
                    // port, so an instance reference is built instead.
                    if (selectedDataPrototype.Owner is IInternalBehavior)
                    {
                        // A local variable of the internal behavior was selected
                        receiverComSpec.ReplaceWith
                                       .SetNew(false)
                                       .AccessedVariable
                                       .SetNew(false)
                                       .LocalVariableRef
                                       .Set(selectedDataPrototype);
                    }
                    else
                    {
                        // Each SetNew(false) in this chain creates the intermediate element; the
                        // instance reference needs both the port and the target prototype set to
                        // be complete.
                        IVariableInAtomicSWCTypeInstanceRef variableInAtomicSWCTypeInstanceRef = receiverComSpec.ReplaceWith
                                              .SetNew(false)
                                              .AccessedVariable
                                              .SetNew(false)
                                              .AutosarVariableIref
                                              .SetNew(false);
                        variableInAtomicSWCTypeInstanceRef
                                              .PortPrototypeRef
                                              .Set(selectionView.GetPortOfSelectedPrototypeRefForVariableDatePrototype());
                        variableInAtomicSWCTypeInstanceRef
                                              .TargetDataPrototypeRef
                                              .Set((ITargetDataPrototypeRef)selectedDataPrototype);
                    }
                }

                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Gets a value indicating if the command to select the referenced data element is visible.
        /// </summary>
        public bool SelectExternalReplacementRefVisible
        {
            // Visibility is tied directly to the can-execute rule, so the button is hidden in
            // read-only mode and whenever the strategy is not REPLACE.
            get { return this.CanSelectExternalReplacementRef(null); }
        }

        /// <summary>
        /// Gets the command to delete the referenced data element for a 'REPLACE WITH' replacement strategy.
        /// </summary>
        public ICommand DeleteExternalReplacementRefCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating if the command to delete the referenced data element can be executed.
        /// </summary>
        /// <param name="unused">Unused parameter.</param>
        /// <returns>True, if the command can be executed. Otherwise false.</returns>
        private bool CanDeleteExternalReplacementRef(object unused)
        {
            if (!this.ownerView.IsNotReadOnly) return false;
            if (!this.ComSpecExists) return false;
            // Deleting is offered whenever a replacement exists, regardless of the current
            // strategy, so a stale replacement can still be removed after switching away from
            // REPLACE.
            return this.GetReceiverComSpec().ReplaceWith.Value != null;
        }

        /// <summary>
        /// Executes the command to delete the referenced data element.
        /// </summary>
        /// <param name="unused">Unused parameter.</param>
        private void DeleteExternalReplacementRef(object unused)
        {
            // Clearing removes the whole replacement element, including any local or instance
            // reference below it.
            this.GetReceiverComSpec().ReplaceWith.Clear();
            this.OnPropertyChanged("");
        }

        /// <summary>
        /// Gets a value indicating if the command to delete the referenced data element is visible.
        /// </summary>
        public Visibility DeleteExternalReplacementRefVisible
        {
            get
            {
                if (!this.CanDeleteExternalReplacementRef(null))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Gets the short name of the referenced replacement data element of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public string ExternalReplacementRef
        {
            get
            {
                if (this.GetReceiverComSpec() != null &&
                    this.GetReceiverComSpec().ReplaceWith.Value != null)
                {
                    // The outer condition already guarantees a value, so the inner null check
                    // never fails here.
                    IVariableAccess externalReplacement = this.GetReceiverComSpec().ReplaceWith.Value;
                    if (externalReplacement != null)
                    {
                        IAutosarVariableRef autosarVariableRef = externalReplacement.AccessedVariable.Value;
                        // A replacement element without an accessed variable shows as empty rather
                        // than failing.
                        if (autosarVariableRef == null)
                        {
                            return null;
                        }

                        if (autosarVariableRef.LocalVariableRef.Value != null)
                        {
                            return autosarVariableRef.LocalVariableRef.Value.ShortName.Value;
                        }
                        else if (autosarVariableRef.AutosarVariableIref.Value != null &&
                                 autosarVariableRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
                        {
                            return autosarVariableRef.AutosarVariableIref.Value.TargetDataPrototypeRef.Value.ShortName.Value;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the handleOutOfRangeStatus value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public HandleOutOfRangeStatusEnum HandleOutOfRangeStatus
        {
            get
            {
                if (this.GetReceiverComSpec() != null)
                {
                    return this.GetReceiverComSpec().HandleOutOfRangeStatus.Value;
                }
                return HandleOutOfRangeStatusEnum.NONE;
            }
            set
            {
                if (this.GetReceiverComSpec() == null)
                {
                    return;
                }

                this.GetReceiverComSpec().HandleOutOfRangeStatus.TrySet(value);
            }
        }

        /// <summary>
        /// Gets or sets the handleTimeout value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public virtual torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication.HandleTimeoutEnum HandleTimeout
        {
            // The base row does not support timeout handling; NONE is shown and writes are ignored
            // unless a derived row overrides this.
            get => HandleTimeoutEnum.NONE;
            set
            {
            }
        }

        /// <summary>
        /// Gets the value indicating if <see cref="HandleTimeout"/> can be set.
        /// </summary>
        public virtual bool HandleTimeoutEnabled => false;

        /// <summary>
        /// Gets or sets the enableUpdate value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public virtual bool? EnableUpdate
        {
            get => null;
            set
            {
            }
        }

        /// <summary>
        /// Gets a value indicating if <see cref="EnableUpdate"/> can be set.
        /// </summary>
        public virtual bool EnableUpdateEnabled => false;

        /// <summary>
        /// Gets or sets the handleNeverReceived value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public virtual bool? HandleNeverReceived
        {
            get => null;
            set
            {
            }
        }

        /// <summary>
        /// Gets a value indicating if <see cref="HandleNeverReceived"/> can be set.
        /// </summary>
        public virtual bool HandleNeverReceivedEnabled => false;

        /// <summary>
        /// Gets or sets the usesEnd2EndProtection value of the <see cref="IReceiverComSpec"/>.
        /// </summary>
        public bool? UsesEndToEndProtection
        {
            get
            {
                if (this.GetReceiverComSpec() != null &&
                    this.GetReceiverComSpec().UsesEndToEndProtection.Value != null)
                {
                    // Passing null to CalculatedValue evaluates the value without a variant
                    // context.
                    return this.GetReceiverComSpec().UsesEndToEndProtection.Value.CalculatedValue(null);
                }
                return null;
            }
            set
            {
                if (this.GetReceiverComSpec() == null)
                {
                    return;
                }

                // A null value from the grid removes the element entirely instead of storing
                // false, so "not set" and "false" stay distinct.
                if (value == null)
                {
                    this.GetReceiverComSpec().UsesEndToEndProtection.TryClear();
                    return;
                }

                // The element is created only when a concrete true or false value must be stored.
                if (this.GetReceiverComSpec().UsesEndToEndProtection.Value == null)
                {
                    this.GetReceiverComSpec().UsesEndToEndProtection.SetNew(false);
                }

                this.GetReceiverComSpec().UsesEndToEndProtection.Value.TrySetValue(value.Value);
            }
        }

        /// <summary>
        /// Gets a value indicating if an network representation is defined.
        /// </summary>
        public string NetworkRepresentation
        {
            get
            {
                if (this.GetReceiverComSpec() != null
                    && this.GetReceiverComSpec().NetworkRepresentation.Value != null)
                {
                    // Only the presence of a network representation is shown; the returned text is
                    // a fixed label, not data from the model.
                    return "NetworkRepresentation";
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the command to add a network representation.
        /// </summary>
        public ICommand AddNetworkRepresentationCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating if AddNetworkRepresentationCommand is visible.
        /// </summary>
        public Visibility AddNetworkRepresentationVisible
        {
            get
            {
                // Hidden rather than disabled, so the grid shows only the actions that apply to
                // the current state.
                if (!this.CanAddNetworkRepresentation(null))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if the command to add a network representation can be executed.
        /// </summary>
        /// <param name="obj">Unused parameter.</param>
        /// <returns>True, if the command can be executed. Otherwise false.</returns>
        private bool CanAddNetworkRepresentation(object obj)
        {
            if (!this.ownerView.IsNotReadOnly) return false;
            if (this.GetReceiverComSpec() == null) return false;
            // Add and Properties are mutually exclusive: Add is offered only while no network
            // representation exists, Properties only once one does.
            return this.GetReceiverComSpec().NetworkRepresentation.Value == null;
        }

        /// <summary>
        /// Executes the command to add a network representation.
        /// </summary>
        /// <param name="obj">Unused parameter.</param>
        private void AddNetworkRepresentation(object obj)
        {
            // Change notification for all properties refreshes NetworkRepresentation and the add,
            // delete and properties visibilities together.
            this.GetReceiverComSpec().NetworkRepresentation.SetNew(false);
            this.OnPropertyChanged("");
        }

        /// <summary>
        /// Gets a value indicating if PropertiesNetworkRepresentationCommand is visible.
        /// </summary>
        public Visibility PropertiesNetworkRepresentationVisible
        {
            get
            {
                if (!this.CanPropertiesNetworkRepresentation(null))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if the command to open the network representation properties can be executed.
        /// </summary>
        /// <param name="obj">Unused parameter.</param>
        /// <returns>True, if the command can be executed. Otherwise false.</returns>
        private bool CanPropertiesNetworkRepresentation(object obj)
        {
            if (!this.ownerView.IsNotReadOnly) return false;
            if (this.GetReceiverComSpec() == null) return false;
            return this.GetReceiverComSpec().NetworkRepresentation.Value != null;
        }

        /// <summary>
        /// Gets the command to open the network representation properties.
        /// </summary>
        public ICommand PropertiesNetworkRepresentationCommand { get; private set; }

        /// <summary>
        /// Gets the represented data element model.
        /// </summary>
        protected internal IVariableDataPrototype DataElement { get; set; }

        /// <summary>
        /// Executes the command to open the network representation properties.
        /// </summary>
        /// <param name="obj">Unused parameter.</param>
        private void PropertiesNetworkRepresentation(object obj)
        {
            this.ownerView.OwnerView.DialogManager.ShowDialog(this.GetReceiverComSpec().NetworkRepresentation.Value,
                this.ownerView.OwnerView);
            // Only NetworkRepresentation is refreshed after the dialog, because the dialog edits
            // the existing element and cannot add or remove it.
            this.OnPropertyChanged("NetworkRepresentation");
        }

        /// <summary>
        /// Gets the command to delete the network representation.
        /// </summary>
        public ICommand DeleteNetworkRepresentationCommand { get; private set; }

        /// <summary>
        /// Executes the command to delete the network representation.
        /// </summary>
        /// <param name="obj">Unused parameter.</param>
        private void DeleteNetworkRepresentation(object obj)
        {
            this.GetReceiverComSpec().NetworkRepresentation.Clear();
            this.OnPropertyChanged("");
        }

        /// <summary>
        /// Gets a value indicating if the command to delete network representation can be executed.
        /// </summary>
        /// <param name="obj">Unused parameter.</param>
        /// <returns>True, if the command can be executed. Otherwise false.</returns>
        private bool CanDeleteNetworkRepresentation(object obj)
        {
            // The null check runs before the read-only check here, unlike the other can-execute
            // methods; both must pass, so the order does not change the result.
            if (this.GetReceiverComSpec() == null) return false;
            if (!this.ownerView.IsNotReadOnly) return false;
            return this.GetReceiverComSpec().NetworkRepresentation.Value != null;
        }

        #endregion
    }

    #endregion
}
