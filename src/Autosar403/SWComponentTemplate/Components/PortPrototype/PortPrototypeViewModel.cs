/*
 * Drives the property dialog for an AUTOSAR port prototype, which may be a provided (P), required
 * (R) or combined (PR) port. The view model shows and edits the port's interface reference, shows
 * the ComSpec grids that match the port kind, and for some required ports offers a search
 * intention. The ComSpec grids load lazily: flags mark them as needing a reload, and a grid
 * reloads only when its tab is selected and its flag is set. Changing or deleting the interface
 * clears all ComSpecs and sets both flags. Commands are created on first access and disposed,
 * together with both grid view models, in BeforeClosingDialog. Static helpers for editing and
 * selecting init values are shared with other dialogs through IConstantValueHelper.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PPortPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PRPortPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RPortPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype
{
    /// <summary>
    /// Registers this view model for IPortPrototype entities, and also for them when opened with an
    /// IEcuConfiguration as context element; the license attribute ties it to the foundation
    /// license type.
    /// </summary>
    [EntityType(typeof(IPortPrototype))]
    [EntityTypeInContext(typeof(IPortPrototype), typeof(IEcuConfiguration))]
    [License(LicenseType.AutosarFoundation)]
    public class PortPrototypeViewModel : NamedEntityPropertyViewModel<IPortPrototype, PortPrototypeView>
    {
        /// <summary>
        /// The commands are null until their property getter first runs, so BeforeClosingDialog
        /// disposes only those that were actually created.
        /// </summary>
        private RelayCommand deleteInterfaceCommand;
        private RelayCommand selectInterfaceCommand;
        private RelayCommand propertiesInterfaceCommand;
        
        /// <summary>
        /// Stores the tab index only; setting it raises no change notification and does not trigger
        /// OnSelectedTabChange.
        /// </summary>
        private int selectedTabIndex;
        private RelayCommand repairComSpecsCommand;
        /// <summary>
        /// Both grid view models are created in the constructor, so they are never null and are
        /// disposed without a check. They are filled only when their tab is first shown.
        /// </summary>
        private readonly ComSpecGridControlViewModel providedComSpecs;
        private readonly ComSpecGridControlViewModel requiredComSpecs;
        
        public override string DialogTitle
        {
            get
            {
                // Holds only the context suffix, not the full title; it stays empty when there is
                // no context element.
                string dialogTitle = string.Empty;

                if (ContextElement != null)
                {
                    dialogTitle = " (Context: " + GuiTextFormat.TitleCaps(ContextElement.ElementType) + ")";
                }

                // The port kind picks the prefix. For example, an RPort named Speed opened in an
                // ECU configuration context gives "RPort Prototype: Speed (Context: " plus the
                // formatted element type plus ")". Any other port type falls back to the base
                // title and drops the suffix.
                if (Element is IPPortPrototype)
                {
                    return "PPort Prototype: " + Element.ShortName.Value + dialogTitle;
                }
                if (Element is IRPortPrototype)
                {
                    return "RPort Prototype: " + Element.ShortName.Value + dialogTitle;
                }
                if (Element is IPRPortPrototype)
                {
                    return "PRPort Prototype: " + Element.ShortName.Value + dialogTitle;
                }

                return base.DialogTitle;
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected tab.
        /// </summary>
        /// <value>
        /// The index of the selected tab.
        /// </value>
        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { selectedTabIndex = value; }
        }

        public string InterfaceName
        {
            get
            {
                // Every read first removes the previous InterfaceName error, so the error list
                // always matches the reference state found by the latest read rather than piling
                // up.
                DeleteError("InterfaceName");

                // The P, R and PR branches do the same thing, each on its own reference property.
                // A resolved reference gives "ShortName (ElementType)". An unset reference gives
                // an empty string. Any other access error records an error and returns the stored
                // export path, so the user still sees which target could not be resolved.
                IPPortPrototype asPPort = Element as IPPortPrototype;
                if (asPPort != null)
                {
                    IARPropertyDescriptor<IProvidedInterfaceTref> iref = asPPort.ProvidedInterfaceTref;
                    switch (iref.AUTOSARReference.AccessError)
                    {
                        case ORTargetAccessErrorKind.NoError:
                            return iref.AUTOSARReference.Target.ShortName.Value + " (" + ((IBaseElement) iref.Value).ElementType + ")";
                        case ORTargetAccessErrorKind.NotSpecified:
                            return string.Empty;
                        default:
                            AddError("InterfaceName", iref.AUTOSARReference.MessageText, Severity.Error);
                            return iref.AUTOSARReference.ExportInformation.Path;
                    }
                }
                IRPortPrototype asRPort = Element as IRPortPrototype;
                if (asRPort != null)
                {
                    IARPropertyDescriptor<IRequiredInterfaceTref> iref = asRPort.RequiredInterfaceTref;
                    switch (iref.AUTOSARReference.AccessError)
                    {
                        case ORTargetAccessErrorKind.NoError:
                            return iref.AUTOSARReference.Target.ShortName.Value + " (" + ((IBaseElement) iref.Value).ElementType + ")";
                        case ORTargetAccessErrorKind.NotSpecified:
                            return string.Empty;
                        default:
                            AddError("InterfaceName", iref.AUTOSARReference.MessageText, Severity.Error);
                            return iref.AUTOSARReference.ExportInformation.Path;
                    }
                }
                IPRPortPrototype asPRPort = Element as IPRPortPrototype;
                if (asPRPort != null)
                {
                    IARPropertyDescriptor<IProvidedRequiredInterfaceTref> iref = asPRPort.ProvidedRequiredInterfaceTref;
                    switch (iref.AUTOSARReference.AccessError)
                    {
                        case ORTargetAccessErrorKind.NoError:
                            return iref.AUTOSARReference.Target.ShortName.Value + " (" + ((IBaseElement) iref.Value).ElementType + ")";
                        case ORTargetAccessErrorKind.NotSpecified:
                            return string.Empty;
                        default:
                            AddError("InterfaceName", iref.AUTOSARReference.MessageText, Severity.Error);
                            return iref.AUTOSARReference.ExportInformation.Path;
                    }
                }

                // Reached only when the element is none of the three port kinds.
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the "ElementType.ShortName" order, unlike the "ShortName (ElementType)" format of
        /// InterfaceName, and clears and records errors under the same InterfaceName key.
        /// </summary>
        private string GetInterfaceDisplayName(IARPropertyDescriptor<IPortInterface> orPropertyDescriptor)
        {
            DeleteError("InterfaceName");

            switch (orPropertyDescriptor.AUTOSARReference.AccessError)
            {
                case ORTargetAccessErrorKind.NoError:
                    return ((IBaseElement) (orPropertyDescriptor.Value)).ElementType + "." + orPropertyDescriptor.AUTOSARReference.Target.ShortName.Value;
                case ORTargetAccessErrorKind.NotSpecified:
                    return string.Empty;
                default:
                    AddError("InterfaceName", orPropertyDescriptor.AUTOSARReference.MessageText, Severity.Error);
                    return orPropertyDescriptor.AUTOSARReference.ExportInformation.Path;
            }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is ECU configuration context and flat view.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is ECU configuration context and flat view otherwise;, <c>false</c>.
        /// </value>
        public bool IsEcuConfigurationContextAndFlatView
        {
            get
            {
                // True only when the dialog was opened from an ECU configuration and the port
                // belongs to that configuration's flat view type. OnSelectedTabChange uses this to
                // make both ComSpec grids read-only.
                IEcuConfiguration ecuConfiguration = ContextElement as IEcuConfiguration;

                return ecuConfiguration != null &&
                       Element != null &&
                       Element.Owner == ecuConfiguration.GetEcuFlatViewType();
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PortPrototypeViewModel"/> class.
        /// </summary>
        public PortPrototypeViewModel()
        {
            // Module numbers, context ids and dialog widths go to base-class properties before the
            // grids are built.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 941;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;

            DialogWidth = 800;
            DialogMinWidth = 750;

            // Each grid gets this view model as its owner here; the port and direction are set
            // later, in OnSelectedTabChange.
            providedComSpecs = new ComSpecGridControlViewModel(this);
            requiredComSpecs = new ComSpecGridControlViewModel(this);
        }

        /// <summary>
        /// Gets the select interface command.
        /// </summary>
        /// <value>
        /// The select interface command.
        /// </value>
        public ICommand SelectInterfaceCommand
        {
            get
            {
                if (selectInterfaceCommand == null)
                {
                    // CanSelectInterface always returns true, so selecting stays enabled even when
                    // the port already has an interface.
                    selectInterfaceCommand = new RelayCommand(SelectInterface, CanSelectInterface);
                }
                return selectInterfaceCommand;
            }
        }

        /// <summary>
        /// Gets the delete interface command.
        /// </summary>
        /// <value>
        /// The delete interface command.
        /// </value>
        public ICommand DeleteInterfaceCommand
        {
            get
            {
                if (deleteInterfaceCommand == null)
                {
                    deleteInterfaceCommand = new RelayCommand(DeleteInterface, CanDeleteInterface);
                }
                return deleteInterfaceCommand;
            }
        }

        /// <summary>
        /// Gets the properties interface command.
        /// </summary>
        /// <value>
        /// The properties interface command.
        /// </value>
        public ICommand PropertiesInterfaceCommand
        {
            get
            {
                if (propertiesInterfaceCommand == null)
                {
                    // Shares CanDeleteInterface as its can-execute check, so the properties
                    // command is enabled only when the port currently has an interface.
                    propertiesInterfaceCommand = new RelayCommand(ShowInterfaceProperties, CanDeleteInterface);
                }
                return propertiesInterfaceCommand;
            }
        }

        private void SelectInterface(object obj)
        {
            // The special selection view model is built from the port, and the current interface
            // is preselected. When the port has no interface, the preselection array holds a
            // single null entry.
            SpecialInterfaceSelectionViewModel proposedSelection = new SpecialInterfaceSelectionViewModel(Element);

            // The old interface id is taken before the dialog opens; Guid.Empty stands for no
            // interface.
            var oldSelectedInterfaceId = Element.GetInterface() != null ? Element.GetInterface().SdId : Guid.Empty;
            var selectionArgs = new SelectionDialogConfiguration<IPortInterface>
                                    {
                                        PreSelectedElements = new IBaseElement[]{Element.GetInterface()}
                                    };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(proposedSelection, selectionArgs);
            if (result)
            {
                // Only the first selected element is used. If the selection is empty or not an
                // IPortInterface, null is passed, which asks for the interface to be removed. A
                // rejected change shows the check result's message.
                ElementCheckResult checkResult = Element.TrySetInterface(result.GetSelectedElements().FirstOrDefault() as IPortInterface);
                if (!checkResult)
                {
                    checkResult.Message.Submit().Display();
                }
                OnPropertyChanged("InterfaceName");
            }

            // Runs whether or not the dialog was confirmed. For example, picking the same
            // interface keeps the ComSpecs, picking a different one clears them, and cancelling
            // while the port has no interface still clears them, because GetInterface() is null.
            if (Element.GetInterface() == null || Element.GetInterface().SdId != oldSelectedInterfaceId)
            {
                ClearAllComSpecs();
            }
        }

        private bool CanSelectInterface(object obj)
        {
            return true;
        }

        private void DeleteInterface(object obj)
        {
            // ComSpecs are cleared and the name refreshed only if removing the interface
            // succeeded; if it is refused, the port keeps both its interface and its ComSpecs.
            if (Element.TrySetInterface((IPortInterface)null))
            {
                ClearAllComSpecs();
                OnPropertyChanged("InterfaceName");
            }
        }

        private bool CanDeleteInterface(object obj)
        {
            return HasInterface();
        }

        private void ShowInterfaceProperties(object obj)
        {
            if (DialogManager != null)
            {
                // Raises InterfaceName after the sub-dialog returns, so the shown name matches any
                // change made to the interface in that dialog.
                DialogManager.ShowDialog(Element.GetInterface(), this);
                OnPropertyChanged("InterfaceName");
            }
        }

        internal void FireIsReadyForInputChangedEvent()
        {
            // An empty property name is the WPF convention for "all properties changed", so every
            // binding on this view model is re-read.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Makes sure a usable init value exists before opening its dialog. With no element, a
        /// global one is tried first. A local reference is replaced by the global constant it
        /// points to, and if that resolves to null the method returns false. If the data type
        /// supports constants and the value is still missing or does not match the type, the user
        /// is asked whether to regenerate it. If it is still missing, a message is shown and false
        /// is returned.
        /// </summary>
        internal static bool EditInitValue(IConstantValueHelper proxy, IAutosarDataType dataType, IARElement component, IPortPrototype port, IIdentifiable dateElement, IPropertyViewModel viewModel )
        {
            if (proxy.GetPattern() == ConstantValuePattern.NoExistingElement)
            {
                proxy.TryCreateGlobal(dataType, component, port, dateElement);
            }

            if (proxy.GetPattern() == ConstantValuePattern.LocalReference)
            {
                //get global constant
                proxy = proxy.ResolveReference();
            }

            if (proxy != null)
            {
                if (dataType != null && dataType.CheckCanCreateConstant() == CanCreateConstantKind.NoError)
                {
                    // Both cases share one prompt: a value that is still missing, or one that does
                    // not match the type. Answering anything other than Yes leaves the value
                    // unchanged, which then leads to the no-value message when it is still
                    // missing.
                    if (proxy.GetPattern() == ConstantValuePattern.NoExistingElement || !proxy.CheckCompatibilityToDataType(dataType))
                    {
                        DialogResultCode result = Messages.SoftwareSystemsMessages.AskUpdateInitValueMessage().Submit().Display().DialogResult;
                        if (result == DialogResultCode.Yes)
                        {
                            proxy.TryCreateForDataType(dataType);
                        }
                    }
                }

                if (proxy.GetPattern() == ConstantValuePattern.NoExistingElement)
                {
                    Messages.SoftwareSystemsMessages.CannotShowPropertiesNoValueComSpecsMessage().Submit().Display();
                    return false;
                }

                // The dialog container is disposed when the using block ends. CommitDialog is true
                // only when ShowDialog returns exactly true, and the method returns true even if
                // the user cancelled the inner dialog.
                using (var dialogContainer = proxy.ThisValue().OpenDialog())
                {
                    dialogContainer.CommitDialog = viewModel.DialogManager.ShowDialog(proxy, viewModel) == true;
                }
                return true;
            }
            return false;
        }

        private bool HasInterface()
        {
            return Element.GetInterface() != null;
        }


        /// <summary>
        /// Opens a constant-specification selection with the current reference target preselected.
        /// When the dialog is confirmed, the first selected element, or null if there is none or it
        /// is another type, is passed to TryMakeConstantReference and true is returned. A cancelled
        /// dialog returns false and leaves the proxy untouched.
        /// </summary>
        internal static bool SelectInitValueForProxy(IConstantValueHelper proxy, IPropertyViewModel viewModel)
        {
            var constSpec = proxy.TryGetReferenceTarget();
            var args = new SelectionDialogConfiguration<IConstantSpecification>
                           {
                               PreSelectedElements = new IBaseElement[] { constSpec }
                           };

            var selectionResult = viewModel.DialogManager.ShowSelectionDialog<IConstantSpecification>(args);
            if (selectionResult)
            {
                constSpec = selectionResult.GetSelectedElements().FirstOrDefault() as IConstantSpecification;
                proxy.TryMakeConstantReference(constSpec);
                return true;
            }
            return false;
        }

        public override void BeforeOpeningDialog()
        {
            // The event hookup is called with false before the base opening logic, and with true
            // during closing, before the commands and grids are disposed.
            AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            AddEntityPropertyChangedEvent(true);
            if (selectInterfaceCommand != null) selectInterfaceCommand.Dispose();
            if (deleteInterfaceCommand != null) deleteInterfaceCommand.Dispose();
            if (propertiesInterfaceCommand != null) propertiesInterfaceCommand.Dispose();

            if (repairComSpecsCommand != null) repairComSpecsCommand.Dispose();

            providedComSpecs.Dispose();
            requiredComSpecs.Dispose();

            base.BeforeClosingDialog();
        }

#region SelectedTabChange

        protected override void OnSelectedTabChange()
        {
            // Reloads at most one grid per tab change, and only the grid whose tab header string
            // matches the computed title. For example, switching to the provided ComSpec tab while
            // forceProvidedComspecUpdate is true binds the grid to the port as provided, sets its
            // read-only state and clears the flag; the required flag stays set until its own tab
            // is shown.
            if (forceProvidedComspecUpdate || forceRequiredComspecUpdate)
            {
                var header = SelectedTabItem != null ? SelectedTabItem.Header as string : null;

                if (header == this.TabTitleProvidedComSpecs && forceProvidedComspecUpdate)
                {
                    providedComSpecs.OwnerView = this;
                    providedComSpecs.SetPort(Element, true);
                    // The grid is read-only in the ECU flat-view context or when the whole dialog
                    // is read-only.
                    providedComSpecs.IsReadOnly = IsEcuConfigurationContextAndFlatView || IsReadOnly;
                    forceProvidedComspecUpdate = false;
                    OnPropertyChanged("RepairComSpecsVisible");
                }
                else if (header == this.TabTitleRequiredComSpecs && forceRequiredComspecUpdate)
                {
                    requiredComSpecs.OwnerView = this;
                    requiredComSpecs.SetPort(Element, false);
                    requiredComSpecs.IsReadOnly = IsEcuConfigurationContextAndFlatView || IsReadOnly;
                    forceRequiredComspecUpdate = false;
                    OnPropertyChanged("RepairComSpecsVisible");
                }
            }

            // Selecting the tab named Advanced marks both grids stale, so the next visit to either
            // ComSpec tab reloads it and shows edits made there.
            if (SelectedTabItem != null && SelectedTabItem.Name == "Advanced")
            {
                forceProvidedComspecUpdate = true;
                forceRequiredComspecUpdate = true;
            }
            
            // These notifications run on every tab change, so the interface name, with its error
            // state, is re-read each time.
            OnPropertyChanged("InterfaceName");
            OnPropertyChanged("PortInstantiationBehavior");
            OnPropertyChanged("SearchBehavior");

            base.OnSelectedTabChange();
        }

        public override void OnSubDialogClosed(bool dialogResult)
        {
            base.OnSubDialogClosed(dialogResult);

            // Only a confirmed sub-dialog marks the grids stale; a cancelled one leaves the loaded
            // grid contents in place.
            if (dialogResult)
            {
                forceProvidedComspecUpdate = true;
                forceRequiredComspecUpdate = true;
            }
        }

#endregion SelectedTabChange

#region Repair broken ComSpecs

        /// <summary>
        /// Gets a value indicating whether the repair com specs menu button is visible or not.
        /// </summary>
        /// <value><c>true</c> if the button should be visible otherwise;<c>false</c>.</value>
        public bool RepairComSpecsVisible
        {
            // Asks the port on every read; RepairComSpecs and each grid reload raise this property
            // so the button's visibility follows the current state.
            get { return Element.ContainsInvalidComSpecs(null); }
        }

        private void RepairComSpecs(Object obj)
        {
            Element.TryCleanupComSpecs();
            OnPropertyChanged("RepairComSpecsVisible");
        }

        private bool CanRepairComSpecs(Object obj)
        {
            // Repair is enabled only while the port element can be written.
            return Element.CheckIsWriteable();
        }

        public ICommand RepairComSpecsCommand
        {
            get
            {
                if (repairComSpecsCommand == null)
                {
                    repairComSpecsCommand = new RelayCommand(RepairComSpecs, CanRepairComSpecs);
                }
                return repairComSpecsCommand;
            }
        }

#endregion Repair broken ComSpecs

        public string TabTitleProvidedComSpecs
        {
            // OnSelectedTabChange compares these computed titles with the selected tab's header,
            // so they must match the header text the view uses.
            get { return Resources.TabTitleProvided + " " + Resources.TabTitleComSpec; }
        }

        public string TabTitleRequiredComSpecs
        {
            get { return Resources.TabTitleRequired + " " + Resources.TabTitleComSpec; }
        }

        /// <summary>
        /// Both flags start true, so each grid loads the first time its tab is opened.
        /// </summary>
        private bool forceProvidedComspecUpdate = true;
        private bool forceRequiredComspecUpdate = true;

        private void ClearAllComSpecs()
        {
            // Each collection is cleared only when the port returns one; both flags are set
            // afterwards even if neither collection existed.
            if (Element.GetProvidedComSpecs() != null)
            {
                Element.GetProvidedComSpecs().Clear();
            }
            if (Element.GetRequiredComSpecs() != null)
            {
                Element.GetRequiredComSpecs().Clear();
            }

            forceProvidedComspecUpdate = true;
            forceRequiredComspecUpdate = true;
        }

        /// <summary>
        /// Checks in a fixed order: an existing value always wins and is shown as its readable
        /// constant string. Without a value, a null data type asks the user to define one first, an
        /// unsupported type shows the not-supported text, and a supported type gives an empty
        /// string.
        /// </summary>
        internal static string ReadableInitValue(IValueSpecification value, DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes.ITypeTref dataType)
        {
            if (value != null)
            {
                return value.ReadableConstantString();
            }

            if (dataType == null)
            {
                return Resources.DefineDatatypeFirstMessageText;
            }

            if (dataType.CheckCanCreateConstant() != CanCreateConstantKind.NoError)
            {
                return Resources.InitValueDataTypeNotSupported;
            }
            
            return string.Empty;
        }


        public ComSpecGridControlViewModel ProvidedComSpecsViewModel
        {
            get { return providedComSpecs; }
        }

        public ComSpecGridControlViewModel RequiredComSpecsViewModel
        {
            get { return requiredComSpecs; }
        }

        /// <summary>
        /// Which com specs should be visible in the grid controls.
        /// </summary>
        public Visibility ProvidedComSpecVisible
        {
            get
            {
                // PR ports match both checks, so both grids are visible for them; P ports show
                // only the provided grid and R ports only the required grid.
                if (Element is IPPortPrototype || Element is IPRPortPrototype)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility RequiredComSpecVisible
        {
            get
            {
                if (Element is IRPortPrototype || Element is IPRPortPrototype)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Property for the SearchIntention of AdaptivePlatform
        /// </summary>
        /// <remarks>
        /// As the search intention property is optional, it is explicitly created or deleted. This avoids empty
        /// rport props that would lead to an incomplete autosar file and would cause problems in other tools.
        /// </remarks>
        public SearchIntentionEnum SearchIntention
        {
            get
            {
                // Returns NotSet when no port props object exists, so the getter never creates
                // one.
                IRPortPrototypeProps portProps = Element.PortPrototypeProps.Value;
                if (portProps != null)
                {
                    return portProps.SearchIntention.Value;
                }
                return SearchIntentionEnum.NotSet;
            }
            set
            {
                IRPortPrototypeProps portProps = Element.PortPrototypeProps.Value;
                // Choosing NotSet deletes the whole props object instead of storing NotSet. Any
                // other value first creates the object if it is missing and then stores the value.
                if (value == SearchIntentionEnum.NotSet)
                {
                    if (portProps != null)
                    { 
                        portProps.Delete();
                    }
                } 
                else
                {
                    if (portProps == null)
                    {
                        portProps = Element.PortPrototypeProps.SetNew();
                    }
                    portProps.SearchIntention.Set(value);
                }
            }
        }

        /// <summary>
        /// Property to show the SearchIntention only for AdaptivePlatform RPorts.
        /// </summary>
        public Visibility SearchIntentionVisibility
        {
            get
            {
                // Visible only for RPorts owned by an adaptive application component type or a
                // composition component type. PR and P ports, and RPorts under any other owner,
                // hide it.
                if (Element is IRPortPrototype)
                {
                    if (Element.Owner is IAdaptiveApplicationSwComponentType || Element.Owner is DomainModel.AUTOSAR.SWComponentTemplate.Composition.ICompositionSwComponentType)
                    {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }
    }
}
