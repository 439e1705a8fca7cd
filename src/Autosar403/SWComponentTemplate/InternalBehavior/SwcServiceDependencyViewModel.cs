/*
 * Edits a service dependency of a software component's internal behavior in a dialog. Which tabs
 * it shows and its minimum height depend on the kind of service needs the element holds: NV block
 * needs, ECU state manager user needs, or anything else. These are recomputed whenever the service
 * needs change. For ECU state manager user needs there are six port roles, and each has add,
 * select, properties and delete commands. All of them route through shared generic helpers that
 * receive getter and setter lambdas for their role. Adding a role can create a required port on
 * the owning component, look up its interface in the AUTOSAR_EcuM packages, and offer to import an
 * arxml file when the interface is missing. BeforeOpeningDialog attaches the change handler;
 * BeforeClosingDialog detaches it, unhooks the grids and disposes everything that was created.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Input;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.RoleBasedPortAssignmentSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.VariantBinding;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using Res = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties.Resources;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    /// <summary>
    /// The special dialog for element SwcServiceDependency
    /// </summary>
    [EntityType(typeof (ISwcServiceDependency))]
    [License(LicenseType.Basic)]
    public class SwcServiceDependencyViewModel :
        NamedEntityPropertyViewModel<ISwcServiceDependency, SwcServiceDependencyView>
    {
        #region NvBlock Configuration 

        /// <summary>
        /// Created together with the NV block needs view model on first access to NvBlockNeedsView,
        /// and disposed in BeforeClosingDialog if it exists.
        /// </summary>
        private RelayCommand createNvBlockNeedsCommand;
        private NvBlockNeedsViewModel nvBlockNeedsViewModel;
        /// <summary>
        /// Built once on first read. It receives the current service needs cast to INvBlockNeeds,
        /// which is null when the service needs are absent or of another kind, together with the
        /// command that creates new NV block needs.
        /// </summary>
        public NvBlockNeedsViewModel NvBlockNeedsView
        {
            get
            {
                if (nvBlockNeedsViewModel == null)
                {
                    createNvBlockNeedsCommand = new RelayCommand(CreateNvBlockNeeds);
                    nvBlockNeedsViewModel = new NvBlockNeedsViewModel(GetServiceNeeds() as INvBlockNeeds, this,
                                                                      createNvBlockNeedsCommand);
                }
                return nvBlockNeedsViewModel;
            }
        }

        /// <summary>
        /// Replaces the element's service needs with freshly created NV block needs and hands them
        /// to the NV block needs view model. The command that runs this exists only inside
        /// NvBlockNeedsView, which assigns nvBlockNeedsViewModel in the same step, so the field is
        /// set by the time this executes.
        /// </summary>
        private void CreateNvBlockNeeds(object dummy)
        {
            nvBlockNeedsViewModel.SetNvBlockNeeds(Element.ServiceNeeds.SetNewNvBlockNeeds(false));
        }

        private NvBlockConfigurationViewModel nvBlockConfigurationView;

        /// <summary>
        /// Returns null unless the current service needs are NV block needs. The view model is
        /// built once and cached; if the service needs later change kind, the getter returns null
        /// but the instance is kept until BeforeClosingDialog disposes it.
        /// </summary>
        public NvBlockConfigurationViewModel NvBlockConfigurationView
        {
            get
            {
                IServiceNeeds sn = GetServiceNeeds();
                if (sn != null && sn is INvBlockNeeds)
                {
                    if (nvBlockConfigurationView == null)
                    {
                        nvBlockConfigurationView = new NvBlockConfigurationViewModel(Element, this);
                    }
                    return nvBlockConfigurationView;
                }
                return null;
            }
        }
        #endregion

        #region Commands 
        /// <summary>
        /// Each command property follows one pattern: it is created on first read with its execute
        /// and can-execute methods, then returned from the field on every later read. A field that
        /// is still null at close was never read and needs no disposal.
        /// </summary>
        public ICommand AddEcuMCurrentModeCommand
        {
            get
            {
                return addEcuMCurrentModeCommand ??
                       (addEcuMCurrentModeCommand =
                        new RelayCommand(AddEcuMCurrentMode, CanAddEcuMCurrentMode));
            }
        }

        private RelayCommand addEcuMCurrentModeCommand;

        public ICommand SelectEcuMCurrentModeCommand
        {
            get
            {
                return selectEcuMCurrentModeCommand ??
                       (selectEcuMCurrentModeCommand =
                        new RelayCommand(SelectEcuMCurrentMode, CanSelectEcuMCurrentMode));
            }
        }

        private RelayCommand selectEcuMCurrentModeCommand;

        public ICommand PropertiesEcuMCurrentModeCommand
        {
            get
            {
                return propertiesEcuMCurrentModeCommand ??
                       (propertiesEcuMCurrentModeCommand =
                        new RelayCommand(PropertiesEcuMCurrentMode, CanPropertiesEcuMCurrentMode));
            }
        }

        private RelayCommand propertiesEcuMCurrentModeCommand;

        public ICommand DeleteEcuMCurrentModeCommand
        {
            get
            {
                return deleteEcuMCurrentModeCommand ??
                       (deleteEcuMCurrentModeCommand =
                        new RelayCommand(DeleteEcuMCurrentMode, CanDeleteEcuMCurrentMode));
            }
        }

        private RelayCommand deleteEcuMCurrentModeCommand;


        /// <summary>
        /// Boot target commands; adding one names the new port bootTarget and looks for the
        /// client-server interface EcuM_BootTarget.
        /// </summary>
        public ICommand AddEcuMBootTargetCommand
        {
            get
            {
                return addEcuMBootTargetCommand ??
                       (addEcuMBootTargetCommand =
                        new RelayCommand(AddEcuMBootTarget, CanAddEcuMBootTarget));
            }
        }

        private RelayCommand addEcuMBootTargetCommand;

        public ICommand SelectEcuMBootTargetCommand
        {
            get
            {
                return selectEcuMBootTargetCommand ??
                       (selectEcuMBootTargetCommand =
                        new RelayCommand(SelectEcuMBootTarget, CanSelectEcuMBootTarget));
            }
        }

        private RelayCommand selectEcuMBootTargetCommand;

        public ICommand PropertiesEcuMBootTargetCommand
        {
            get
            {
                return propertiesEcuMBootTargetCommand ??
                       (propertiesEcuMBootTargetCommand =
                        new RelayCommand(PropertiesEcuMBootTarget, CanPropertiesEcuMBootTarget));
            }
        }

        private RelayCommand propertiesEcuMBootTargetCommand;

        public ICommand DeleteEcuMBootTargetCommand
        {
            get
            {
                return deleteEcuMBootTargetCommand ??
                       (deleteEcuMBootTargetCommand =
                        new RelayCommand(DeleteEcuMBootTarget, CanDeleteEcuMBootTarget));
            }
        }

        private RelayCommand deleteEcuMBootTargetCommand;

        /// <summary>
        /// Shutdown target commands; adding one names the new port shutdownTarget and looks for the
        /// client-server interface EcuM_ShutdownTarget.
        /// </summary>
        public ICommand AddEcuMShutdownTargetCommand
        {
            get
            {
                return addEcuMShutdownTargetCommand ??
                       (addEcuMShutdownTargetCommand =
                        new RelayCommand(AddEcuMShutdownTarget, CanAddEcuMShutdownTarget));
            }
        }

        private RelayCommand addEcuMShutdownTargetCommand;

        public ICommand SelectEcuMShutdownTargetCommand
        {
            get
            {
                return selectEcuMShutdownTargetCommand ??
                       (selectEcuMShutdownTargetCommand =
                        new RelayCommand(SelectEcuMShutdownTarget, CanSelectEcuMShutdownTarget));
            }
        }

        private RelayCommand selectEcuMShutdownTargetCommand;

        public ICommand PropertiesEcuMShutdownTargetCommand
        {
            get
            {
                return propertiesEcuMShutdownTargetCommand ??
                       (propertiesEcuMShutdownTargetCommand =
                        new RelayCommand(PropertiesEcuMShutdownTarget, CanPropertiesEcuMShutdownTarget));
            }
        }

        private RelayCommand propertiesEcuMShutdownTargetCommand;

        public ICommand DeleteEcuMShutdownTargetCommand
        {
            get
            {
                return deleteEcuMShutdownTargetCommand ??
                       (deleteEcuMShutdownTargetCommand =
                        new RelayCommand(DeleteEcuMShutdownTarget, CanDeleteEcuMShutdownTarget));
            }
        }

        private RelayCommand deleteEcuMShutdownTargetCommand;

        /// <summary>
        /// State request commands; adding one names the new port stateRequest and looks for the
        /// client-server interface EcuM_StateRequest.
        /// </summary>
        public ICommand AddEcuMStateRequestCommand
        {
            get
            {
                return addEcuMStateRequestCommand ??
                       (addEcuMStateRequestCommand =
                        new RelayCommand(AddEcuMStateRequest, CanAddEcuMStateRequest));
            }
        }

        private RelayCommand addEcuMStateRequestCommand;

        public ICommand SelectEcuMStateRequestCommand
        {
            get
            {
                return selectEcuMStateRequestCommand ??
                       (selectEcuMStateRequestCommand =
                        new RelayCommand(SelectEcuMStateRequest, CanSelectEcuMStateRequest));
            }
        }

        private RelayCommand selectEcuMStateRequestCommand;

        public ICommand PropertiesEcuMStateRequestCommand
        {
            get
            {
                return propertiesEcuMStateRequestCommand ??
                       (propertiesEcuMStateRequestCommand =
                        new RelayCommand(PropertiesEcuMStateRequest, CanPropertiesEcuMStateRequest));
            }
        }

        private RelayCommand propertiesEcuMStateRequestCommand;

        public ICommand DeleteEcuMStateRequestCommand
        {
            get
            {
                return deleteEcuMStateRequestCommand ??
                       (deleteEcuMStateRequestCommand =
                        new RelayCommand(DeleteEcuMStateRequest, CanDeleteEcuMStateRequest));
            }
        }

        private RelayCommand deleteEcuMStateRequestCommand;

        /// <summary>
        /// Alarm clock commands; adding one only names the new port alarmClock, so no interface
        /// lookup, import prompt or properties dialog follows.
        /// </summary>
        public ICommand AddEcuMAlarmClockCommand
        {
            get
            {
                return addEcuMAlarmClockCommand ??
                       (addEcuMAlarmClockCommand =
                        new RelayCommand(AddEcuMAlarmClock, CanAddEcuMAlarmClock));
            }
        }

        private RelayCommand addEcuMAlarmClockCommand;

        public ICommand SelectEcuMAlarmClockCommand
        {
            get
            {
                return selectEcuMAlarmClockCommand ??
                       (selectEcuMAlarmClockCommand =
                        new RelayCommand(SelectEcuMAlarmClock, CanSelectEcuMAlarmClock));
            }
        }

        private RelayCommand selectEcuMAlarmClockCommand;

        public ICommand PropertiesEcuMAlarmClockCommand
        {
            get
            {
                return propertiesEcuMAlarmClockCommand ??
                       (propertiesEcuMAlarmClockCommand =
                        new RelayCommand(PropertiesEcuMAlarmClock, CanPropertiesEcuMAlarmClock));
            }
        }

        private RelayCommand propertiesEcuMAlarmClockCommand;

        public ICommand DeleteEcuMAlarmClockCommand
        {
            get
            {
                return deleteEcuMAlarmClockCommand ??
                       (deleteEcuMAlarmClockCommand =
                        new RelayCommand(DeleteEcuMAlarmClock, CanDeleteEcuMAlarmClock));
            }
        }

        private RelayCommand deleteEcuMAlarmClockCommand;

        /// <summary>
        /// Time commands; like the alarm clock role, adding one only names the new port time and
        /// leaves it without a required interface.
        /// </summary>
        public ICommand AddEcuMTimeCommand
        {
            get
            {
                return addEcuMTimeCommand ??
                       (addEcuMTimeCommand =
                        new RelayCommand(AddEcuMTime, CanAddEcuMTime));
            }
        }

        private RelayCommand addEcuMTimeCommand;

        public ICommand SelectEcuMTimeCommand
        {
            get
            {
                return selectEcuMTimeCommand ??
                       (selectEcuMTimeCommand =
                        new RelayCommand(SelectEcuMTime, CanSelectEcuMTime));
            }
        }

        private RelayCommand selectEcuMTimeCommand;

        public ICommand PropertiesEcuMTimeCommand
        {
            get
            {
                return propertiesEcuMTimeCommand ??
                       (propertiesEcuMTimeCommand =
                        new RelayCommand(PropertiesEcuMTime, CanPropertiesEcuMTime));
            }
        }

        private RelayCommand propertiesEcuMTimeCommand;

        public ICommand DeleteEcuMTimeCommand
        {
            get
            {
                return deleteEcuMTimeCommand ??
                       (deleteEcuMTimeCommand =
                        new RelayCommand(DeleteEcuMTime, CanDeleteEcuMTime));
            }
        }

        private RelayCommand deleteEcuMTimeCommand;

        #endregion

        #region AssignedPorts
        /// <summary>
        /// Grid over the element's role-based port assignments, built lazily on first access to
        /// AssignedPorts. While it exists it is subscribed to the model collection.
        /// </summary>
        private GridCollectionViewModel<IRoleBasedPortAssignment,
            RoleBasedPortAssignmentWrapper> assignedPorts;

        public GridCollectionViewModel<IRoleBasedPortAssignment,
            RoleBasedPortAssignmentWrapper> AssignedPorts
        {
            get
            {
                if (assignedPorts == null)
                {
                    assignedPorts =
                        new GridCollectionViewModel<IRoleBasedPortAssignment, RoleBasedPortAssignmentWrapper>(
                            Element.AssignedPorts, CreatePortAssignment, this);
                    // Keeps the grid rows in step with the model collection. BeforeClosingDialog
                    // removes this handler before disposing the grid, so the model stops
                    // forwarding changes to a disposed grid.
                    Element.AssignedPorts.CollectionChanged += assignedPorts.OnCollectionChanged;
                }
                return assignedPorts;
            }
        }
        #endregion

        #region AssignedDatas

        private GridCollectionViewModel<IRoleBasedDataAssignment, RoleBasedDataAssignmentWrapper> assignedDatas;

        /// <summary>
        /// Same lazy pattern as AssignedPorts, for role-based data assignments; new rows come from
        /// CreateDataAssignment.
        /// </summary>
        public GridCollectionViewModel<IRoleBasedDataAssignment, RoleBasedDataAssignmentWrapper> AssignedDatas
        {
            get
            {
                if (assignedDatas == null)
                {
                    assignedDatas =
                        new GridCollectionViewModel<IRoleBasedDataAssignment, RoleBasedDataAssignmentWrapper>(
                            Element.AssignedDatas, CreateDataAssignment, this);
                    Element.AssignedDatas.CollectionChanged += assignedDatas.OnCollectionChanged;
                }
                return assignedDatas;
            }
        }
        #endregion

        #region Tabs
        public bool ShowPortAndDataRolesTab
        {
            get
            {
                IServiceNeeds sn = GetServiceNeeds();
                // && binds tighter than ||, so this reads: no service needs, or service needs that
                // are neither NV block nor ECU state manager user needs. Example: NV block needs
                // give false, absent service needs give true.
                return sn == null || !(sn is INvBlockNeeds) && !(sn is IEcuStateMgrUserNeeds);
            }
        }

        /// <summary>
        /// Shown only when the current service needs are ECU state manager user needs;
        /// ServiceNeedsOnPropertyChanged raises the change notification for this property.
        /// </summary>
        public bool ShowEcuMInterfacesTab
        {
            get { return GetEcuStateMgrUserNeeds() != null; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each of the six name properties shows the port description of its role's assignment. It
        /// yields an empty string when there are no ECU state manager user needs or no assignment
        /// for that role. The service needs are read again at each step, so the value always
        /// reflects the current model. The helper methods raise change notification for these names
        /// after every edit.
        /// </summary>
        public string EcuMCurrentModeName
        {
            get
            {
                return GetEcuStateMgrUserNeeds() != null && GetEcuStateMgrUserNeeds().GetCurrentModePort() != null
                           ? GetEcuStateMgrUserNeeds().GetCurrentModePort().GetPortDescription()
                           : string.Empty;
            }
        }

        public string EcuMBootTargetName
        {
            get
            {
                return GetEcuStateMgrUserNeeds() != null && GetEcuStateMgrUserNeeds().GetBootTargetPort() != null
                           ? GetEcuStateMgrUserNeeds().GetBootTargetPort().GetPortDescription()
                           : string.Empty;
            }
        }

        public string EcuMShutdownTargetName
        {
            get
            {
                return GetEcuStateMgrUserNeeds() != null && GetEcuStateMgrUserNeeds().GetShutdownTargetPort() != null
                           ? GetEcuStateMgrUserNeeds().GetShutdownTargetPort().GetPortDescription()
                           : string.Empty;
            }
        }

        public string EcuMStateRequestName
        {
            get
            {
                return GetEcuStateMgrUserNeeds() != null && GetEcuStateMgrUserNeeds().GetStateRequestPort() != null
                           ? GetEcuStateMgrUserNeeds().GetStateRequestPort().GetPortDescription()
                           : string.Empty;
            }
        }

        public string EcuMAlarmClockName
        {
            get
            {
                return GetEcuStateMgrUserNeeds() != null && GetEcuStateMgrUserNeeds().GetAlarmClockPort() != null
                           ? GetEcuStateMgrUserNeeds().GetAlarmClockPort().GetPortDescription()
                           : string.Empty;
            }
        }

        public string EcuMTimeName
        {
            get
            {
                return GetEcuStateMgrUserNeeds() != null && GetEcuStateMgrUserNeeds().GetTimePort() != null
                           ? GetEcuStateMgrUserNeeds().GetTimePort().GetPortDescription()
                           : string.Empty;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Stays true for the whole dialog session once the service needs were NV block needs at
        /// opening. Otherwise it is true only while the current value can be read and is NV block
        /// needs.
        /// </summary>
        public bool IsNvBlockNeeds
        {
            get
            {
                return wasInitialNvBlockNeeds || Element.ServiceNeeds.TryGet(out IServiceNeeds sn) &&
                       sn is INvBlockNeeds;
            }
        }

        /// <summary>
        /// Captured in BeforeOpeningDialog from the service needs present when the dialog opens.
        /// </summary>
        private bool wasInitialNvBlockNeeds;

        /// <summary>
        /// The base class's minimum height, read at construction. AdjustMinHeightToServiceNeeds
        /// falls back to it for service needs that are neither NV block nor ECU state manager user
        /// needs.
        /// </summary>
        private readonly double defaultMinHeight;

        #endregion

        #region Construction

        public SwcServiceDependencyViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            GeneralContextId = 2260;
            // Read after the numeric identifiers are assigned and before any service-needs
            // adjustment can change DialogMinHeight.
            defaultMinHeight = DialogMinHeight;
        }
        #endregion

        #region Base Edits

        /// <summary>
        /// The handler is attached first so later service needs changes update height and tabs. The
        /// height is then set for the needs present now, and the initial NV state is recorded
        /// before the base class opens the dialog.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            AttachEvents();
            AdjustMinHeightToServiceNeeds();
            wasInitialNvBlockNeeds = Element.ServiceNeeds.Value is INvBlockNeeds;
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Undoes everything the getters and BeforeOpeningDialog set up: the service needs handler,
        /// both grid subscriptions, and every lazily created command and NV block configuration
        /// view model.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            DetachEvents();
            if (assignedPorts != null)
            {
                Element.AssignedPorts.CollectionChanged -= assignedPorts.OnCollectionChanged;
                assignedPorts.Dispose();
            }
            // Clearing the field lets the AssignedPorts getter build and subscribe a fresh grid on
            // the next access.
            assignedPorts = null;
            if (assignedDatas != null)
            {
                Element.AssignedDatas.CollectionChanged -= assignedDatas.OnCollectionChanged;
                assignedDatas.Dispose();
            }
            assignedDatas = null;

            // Only commands that were actually read, and so created, are disposed; the null checks
            // skip the rest.
            if (addEcuMCurrentModeCommand != null) addEcuMCurrentModeCommand.Dispose();
            if (selectEcuMCurrentModeCommand != null) selectEcuMCurrentModeCommand.Dispose();
            if (propertiesEcuMCurrentModeCommand != null) propertiesEcuMCurrentModeCommand.Dispose();
            if (deleteEcuMCurrentModeCommand != null) deleteEcuMCurrentModeCommand.Dispose();

            if (addEcuMBootTargetCommand != null) addEcuMBootTargetCommand.Dispose();
            if (selectEcuMBootTargetCommand != null) selectEcuMBootTargetCommand.Dispose();
            if (propertiesEcuMBootTargetCommand != null) propertiesEcuMBootTargetCommand.Dispose();
            if (deleteEcuMBootTargetCommand != null) deleteEcuMBootTargetCommand.Dispose();

            if (addEcuMShutdownTargetCommand != null) addEcuMShutdownTargetCommand.Dispose();
            if (selectEcuMShutdownTargetCommand != null) selectEcuMShutdownTargetCommand.Dispose();
            if (propertiesEcuMShutdownTargetCommand != null) propertiesEcuMShutdownTargetCommand.Dispose();
            if (deleteEcuMShutdownTargetCommand != null) deleteEcuMShutdownTargetCommand.Dispose();

            if (addEcuMStateRequestCommand != null) addEcuMStateRequestCommand.Dispose();
            if (selectEcuMStateRequestCommand != null) selectEcuMStateRequestCommand.Dispose();
            if (propertiesEcuMStateRequestCommand != null) propertiesEcuMStateRequestCommand.Dispose();
            if (deleteEcuMStateRequestCommand != null) deleteEcuMStateRequestCommand.Dispose();

            if (addEcuMAlarmClockCommand != null) addEcuMAlarmClockCommand.Dispose();
            if (selectEcuMAlarmClockCommand != null) selectEcuMAlarmClockCommand.Dispose();
            if (propertiesEcuMAlarmClockCommand != null) propertiesEcuMAlarmClockCommand.Dispose();
            if (deleteEcuMAlarmClockCommand != null) deleteEcuMAlarmClockCommand.Dispose();

            if (addEcuMTimeCommand != null) addEcuMTimeCommand.Dispose();
            if (selectEcuMTimeCommand != null) selectEcuMTimeCommand.Dispose();
            if (propertiesEcuMTimeCommand != null) propertiesEcuMTimeCommand.Dispose();
            if (deleteEcuMTimeCommand != null) deleteEcuMTimeCommand.Dispose();

            if (nvBlockConfigurationView != null) nvBlockConfigurationView.Dispose();
            if (createNvBlockNeedsCommand != null) createNvBlockNeedsCommand.Dispose();

            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Tabs are recognized by comparing their header with resource strings, so the selected
        /// item is cast to HeaderedContentControl to reach Header.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            if (SelectedTabItem == null)
                return;
            // The NV block configuration view is refreshed only if it was already built; selecting
            // this tab does not create it.
            if (((HeaderedContentControl)SelectedTabItem).Header.Equals(Res.TabItemHeaderNvBlockConfiguration) &&
                nvBlockConfigurationView != null)
            {
                nvBlockConfigurationView.Refresh();
            }
            // Pushes the current service needs, or null when they are not NV block needs, into
            // NvBlockNeedsView, which builds the view model on first use.
            if (((HeaderedContentControl)SelectedTabItem).Header.Equals(Res.TabItemHeaderServiceNeeds))
            {
                NvBlockNeedsView.SetNvBlockNeeds(Element.ServiceNeeds.Value as INvBlockNeeds);
                NvBlockNeedsView.Refresh();
            }
            // An empty property name tells bindings that every property may have changed, so all
            // displayed values are re-read after a tab switch.
            OnPropertyChanged(string.Empty);

            base.OnSelectedTabChange();
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Paired with DetachEvents; the handler lives from BeforeOpeningDialog until
        /// BeforeClosingDialog.
        /// </summary>
        private void AttachEvents()
        {
            Element.ServiceNeeds.PropertyChanged += ServiceNeedsOnPropertyChanged;
        }

        private void DetachEvents()
        {
            Element.ServiceNeeds.PropertyChanged -= ServiceNeedsOnPropertyChanged;
        }

        /// <summary>
        /// Reads the current value on every call without caching, so every caller sees a change of
        /// service needs kind at once.
        /// </summary>
        private IServiceNeeds GetServiceNeeds()
        {
            return Element.ServiceNeeds.Value;
        }

        private IEcuStateMgrUserNeeds GetEcuStateMgrUserNeeds()
        {
            return GetServiceNeeds() as IEcuStateMgrUserNeeds;
        }
        /// <summary>
        /// When the service needs change, the dialog height and both tab visibility flags are
        /// recomputed.
        /// </summary>
        private void ServiceNeedsOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            AdjustMinHeightToServiceNeeds();
            OnPropertyChanged(() => ShowPortAndDataRolesTab);
            OnPropertyChanged(() => ShowEcuMInterfacesTab);
        }

        /// <summary>
        /// NV block needs are checked first and get 705, ECU state manager user needs get 500, and
        /// anything else, including absent service needs, gets the height captured at construction.
        /// </summary>
        private void AdjustMinHeightToServiceNeeds()
        {
            if (GetServiceNeeds() is INvBlockNeeds)
            {
                DialogMinHeight = 705;
            }
            else
            {
                if (GetServiceNeeds() is IEcuStateMgrUserNeeds)
                    DialogMinHeight = 500;
                else
                    DialogMinHeight = defaultMinHeight;
            }
        }

        /// <summary>
        /// Adding is allowed only with ECU state manager user needs and while the role has no
        /// assignment, or has one without a port. Example: an assignment whose PortPrototypeRef is
        /// null gives true, one that references a port gives false, and other service needs give
        /// false.
        /// </summary>
        private bool CanAddEcuM(Func<IEcuStateMgrUserNeeds, IRoleBasedPortAssignment> getAssignment)
        {
            IEcuStateMgrUserNeeds ecuMUserNeeds = GetEcuStateMgrUserNeeds();
            if (ecuMUserNeeds != null)
            {
                if (getAssignment(ecuMUserNeeds) == null || getAssignment(ecuMUserNeeds).PortPrototypeRef.Value == null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Re-checks the CanAddEcuM condition, then creates a required port, names it, assigns it
        /// to the role and notifies the name property. When both interface name and type are given,
        /// it searches the AUTOSAR_EcuM packages for the interface. If the interface is missing,
        /// the user may import the EcuM arxml and the search runs again; declining opens the new
        /// port's properties dialog instead. A found interface becomes the port's required
        /// interface.
        /// </summary>
        private void AddEcuM(Func<IEcuStateMgrUserNeeds, IRoleBasedPortAssignment> getAssignment,
            Func<IEcuStateMgrUserNeeds, IPortPrototype, IRoleBasedPortAssignment> setAssignment,
            Expression<Func<string>> property, string interfaceName = null, string interfaceType = null,
            string portName = null)
        {
            IEcuStateMgrUserNeeds ecuMUserNeeds = GetEcuStateMgrUserNeeds();
            if (ecuMUserNeeds != null)
            {
                if (getAssignment(ecuMUserNeeds) == null || getAssignment(ecuMUserNeeds).PortPrototypeRef.Value == null)
                {
                    // The component is Element.Owner.Owner. The port is added and assigned before
                    // any interface is resolved, so it remains even when no interface is found.
                    IRPortPrototype port =
                        ((ISwComponentType)Element.Owner.Owner).Ports.AddNewRPortPrototype(true);
                    port.ShortName.Set(portName);
                    setAssignment(ecuMUserNeeds, port);
                    OnPropertyChanged(property);
                    if (interfaceName != null && interfaceType != null)
                    {
                        IPortInterface newIf = TryGetEcuMInterface(interfaceName, interfaceType);
                        if (newIf == null)
                        {
                            if (AskUserUse32Interfaces())
                            {
                                IEnvironmentManager environmentManager = ServiceProvider.TryGetService<IEnvironmentManager>();
                                // The import can add the AUTOSAR_EcuM packages, so the lookup is
                                // repeated afterwards and may still return null, which leaves the
                                // port without an interface.
                                DialogManager.ImportAutosar(Element.RootAutosar,
                                    Path.Combine(environmentManager.BswModulesPath, "EcuM\\Code\\torneTec\\ServiceSwc\\Autosar.EcuM.arxml"),
                                    true, null, false);
                                newIf = TryGetEcuMInterface(interfaceName, interfaceType);
                            }
                            else
                            {
                                // Lets the user set up the new port by hand. The name is notified
                                // again because the dialog may have changed the port description.
                                DialogManager.ShowDialog(port, this);
                                OnPropertyChanged(property);
                            }
                        }
                        if (newIf != null)
                        {
                            // Only the current-mode role gets the EcuM mode group's data type
                            // mapping added, and this happens before its interface is set.
                            if (interfaceName == "EcuM_CurrentMode")
                                MapCurrentModeToIdt();
                            port.RequiredInterfaceTref.TrySet(newIf);
                        }
                    }
                }
            }
            // Raised even when the guard failed or nothing changed, so the displayed name always
            // matches the model after the command.
            OnPropertyChanged(property);
        }

        /// <summary>
        /// Looks up the mode group EcuM_Mode in AUTOSAR_EcuM/ModeDeclarationGroups and the mapping
        /// set EcuM_DataTypeMappingSet in AUTOSAR_EcuM/DataTypeMappingSets, and returns unchanged
        /// if either is missing. The internal behavior is Element.Owner.
        /// </summary>
        void MapCurrentModeToIdt()
        {
            IModeDeclarationGroup ecuMModeGroup = TryGetEcuMModeDeclarationGroupsPackage()?.Elements.OfType<IModeDeclarationGroup>()
                .FirstOrDefault(e => e.ShortName.Value == "EcuM_Mode");
            if (ecuMModeGroup == null)
                return;
            IDataTypeMappingSet ecuMModeGroupDataTypeMappingSet = TryGetEcuMDataTypeMappingSetsPackage()?.Elements.OfType<IDataTypeMappingSet>()
                .FirstOrDefault(e => e.ShortName.Value == "EcuM_DataTypeMappingSet");
            if (ecuMModeGroupDataTypeMappingSet == null)
                return;
            ISwcInternalBehavior ib = (ISwcInternalBehavior)Element.Owner;
            // The mapping set is added only if no referenced set already maps this mode group and
            // the set is not already referenced, so repeated adds create no duplicate references.
            if (!ExistsModeGroupMapping(ib, ecuMModeGroup) && !ib.DataTypeMappingRefs.Contains(ecuMModeGroupDataTypeMappingSet))
                ib.DataTypeMappingRefs.Add(ecuMModeGroupDataTypeMappingSet);
        }
        /// <summary>
        /// Returns the first top-level package whose short name is AUTOSAR_EcuM, or null when there
        /// is none.
        /// </summary>
        private IARPackage TryGetEcuMPackage()
        {
            return Element.RootAutosar.ArPackages.FirstOrDefault(pkg=>pkg.ShortName.Value=="AUTOSAR_EcuM");
        }
        /// <summary>
        /// This and the next three lookups return a named sub-package of AUTOSAR_EcuM; the
        /// null-conditional yields null when AUTOSAR_EcuM itself is missing.
        /// </summary>
        private IARPackage TryGetEcuMClientServerInterfacesPackage()
        {
            IARPackage package = TryGetEcuMPackage();
            return package?.ArPackages.FirstOrDefault(pkg => pkg.ShortName.Value == "ClientServerInterfaces");
        }
        private IARPackage TryGetEcuMModeSwitchInterfacesPackage()
        {
            IARPackage package = TryGetEcuMPackage();
            return package?.ArPackages.FirstOrDefault(pkg => pkg.ShortName.Value == "ModeSwitchInterfaces");
        }
        private IARPackage TryGetEcuMDataTypeMappingSetsPackage()
        {
            IARPackage package = TryGetEcuMPackage();
            return package?.ArPackages.FirstOrDefault(pkg => pkg.ShortName.Value == "DataTypeMappingSets");
        }
        private IARPackage TryGetEcuMModeDeclarationGroupsPackage()
        {
            IARPackage package = TryGetEcuMPackage();
            return package?.ArPackages.FirstOrDefault(pkg => pkg.ShortName.Value == "ModeDeclarationGroups");
        }

        /// <summary>
        /// Searches ClientServerInterfaces first, then ModeSwitchInterfaces, matching both the
        /// AUTOSAR type string and the short name. Example: EcuM_CurrentMode with
        /// MODE-SWITCH-INTERFACE matches no client-server interface because the type differs, so it
        /// is found in the mode switch package. Returns null when neither package yields a match.
        /// </summary>
        private IPortInterface TryGetEcuMInterface(string interfaceName, string autosarType)
        {
            IARPackage clientServerInterfacesPackage =
                TryGetEcuMClientServerInterfacesPackage();

            IARPackage modeSwitchInterfacesPackage =
                TryGetEcuMModeSwitchInterfacesPackage();

            IPackageableElement packageableElement;

            if(clientServerInterfacesPackage!=null)
            {
                packageableElement = clientServerInterfacesPackage.Elements.FirstOrDefault(e =>
                    e.AutosarType == autosarType && e.ShortName.Value == interfaceName);

                if (packageableElement != null)
                    return (IPortInterface) packageableElement;
            }

            if(modeSwitchInterfacesPackage!=null)
            {
                packageableElement = modeSwitchInterfacesPackage.Elements.FirstOrDefault(e =>
                    e.AutosarType == autosarType && e.ShortName.Value == interfaceName);

                if (packageableElement != null)
                    return (IPortInterface)packageableElement;
            }
            return null;

        }

        /// <summary>
        /// Checks every mode request type map in every mapping set the internal behavior
        /// references. Maps without a mode group are skipped, and groups are compared by SdId
        /// rather than by object reference.
        /// </summary>
        private bool ExistsModeGroupMapping(ISwcInternalBehavior ib, IModeDeclarationGroup modeGroup)
        {
            foreach(IDataTypeMappingSet dataTypeMappingSet in ib.DataTypeMappingRefs)
            {
                foreach (IModeRequestTypeMap modeRequestTypeMap in dataTypeMappingSet.ModeRequestTypeMaps)
                {
                    if (modeRequestTypeMap.ModeGroupRef.Value != null 
                        && modeRequestTypeMap.ModeGroupRef.Value.SdId == modeGroup.SdId)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only an explicit Yes counts as consent; any other dialog result is treated as no.
        /// </summary>
        private static bool AskUserUse32Interfaces()
        {
            return SoftwareSystemsMessages.EcuMUseAR32InterfaceQuestionMessage().Submit().Display().DialogResult ==
                   DialogResultCode.Yes;
        }


        /// <summary>
        /// Selecting is allowed whenever ECU state manager user needs exist, even if the role
        /// already has a port, so selecting replaces the current assignment.
        /// </summary>
        private bool CanSelectEcuM()
        {
            if (GetEcuStateMgrUserNeeds() != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a selection dialog rooted at the owning component, restricted by
        /// IsServicePortOrNoInterface. The first selected required port becomes the role's
        /// assignment. Cancelling, or selecting no required port, leaves the assignment unchanged.
        /// </summary>
        private void SelectEcuM(Func<IEcuStateMgrUserNeeds, IPortPrototype, IRoleBasedPortAssignment> setAssignment,
                                Expression<Func<string>> property)
        {
            IEcuStateMgrUserNeeds sn = GetEcuStateMgrUserNeeds();
            if (sn != null)
            {
                SelectionDialogConfiguration<IRPortPrototype> selectionDialogConfiguration =
                    new SelectionDialogConfiguration<IRPortPrototype>
                        {
                            RootElement = Element.Owner.Owner,
                            ElementFilter = IsServicePortOrNoInterface
                        };
                SelectionDialogResult selectionResult = DialogManager.ShowSelectionDialog(selectionDialogConfiguration);
                if (selectionResult)
                {
                    IRPortPrototype prototype =
                        selectionResult.GetSelectedElements().OfType<IRPortPrototype>().FirstOrDefault();
                    if (prototype != null)
                    {
                        setAssignment(sn, prototype);
                    }
                }
            }
            OnPropertyChanged(property);
        }

        /// <summary>
        /// Filter for the selection dialog. A port without an interface always passes. A port with
        /// an interface passes only when the interface has an IsService variation point whose
        /// value, computed without binding data, equals true; a missing variation point excludes
        /// the port.
        /// </summary>
        private static bool IsServicePortOrNoInterface(IRPortPrototype prototype)
        {
            if (prototype.GetInterface() != null)
            {
                IBooleanValueVariationPoint isService = prototype.GetInterface().IsService.Value;
                if (isService == null)
                {
                    return false;
                }
                return isService.CalculatedValue(null, (BindingData) null) == true;
            }
            return true;
        }

        /// <summary>
        /// Enabled only when the role has an assignment that references a port, since that port's
        /// dialog is what gets opened.
        /// </summary>
        private bool CanPropertiesEcuM(Func<IEcuStateMgrUserNeeds, IRoleBasedPortAssignment> getAssignment)
        {
            IEcuStateMgrUserNeeds ecuMUserNeeds = GetEcuStateMgrUserNeeds();
            if (ecuMUserNeeds != null &&
                getAssignment(ecuMUserNeeds) != null &&
                getAssignment(ecuMUserNeeds).PortPrototypeRef.Value != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the referenced port's properties dialog and then notifies the name, because
        /// editing may change the port description.
        /// </summary>
        private void PropertiesEcuM(Func<IEcuStateMgrUserNeeds, IRoleBasedPortAssignment> getAssignment,
                                    Expression<Func<string>> property)
        {
            IEcuStateMgrUserNeeds sn = GetEcuStateMgrUserNeeds();
            if (sn != null &&
                getAssignment(sn) != null &&
                getAssignment(sn).PortPrototypeRef.Value != null)
            {
                DialogManager.ShowDialog(getAssignment(sn).PortPrototypeRef.Value, this);
            }
            OnPropertyChanged(property);
        }

        /// <summary>
        /// Enabled whenever an assignment exists, even one without a port, so an empty assignment
        /// can still be cleared.
        /// </summary>
        private bool CanDeleteEcuM(Func<IEcuStateMgrUserNeeds, IRoleBasedPortAssignment> getAssignment)
        {
            IEcuStateMgrUserNeeds sn = GetEcuStateMgrUserNeeds();
            if (sn != null &&
                getAssignment(sn) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the role's assignment, then, if it referenced a port, asks whether to delete that
        /// port as well. Answering no keeps the port on the component, only unassigned.
        /// </summary>
        private void DeleteEcuM(Func<IEcuStateMgrUserNeeds, IRoleBasedPortAssignment> getAssignment,
            Func<IEcuStateMgrUserNeeds, IPortPrototype, IRoleBasedPortAssignment> setAssignment,
            Expression<Func<string>> property)
        {
            IEcuStateMgrUserNeeds sn = GetEcuStateMgrUserNeeds();
            if (sn != null &&
                getAssignment(sn) != null)
            {
                // Read before the assignment is cleared so the port can still be offered for
                // deletion afterwards.
                IPortPrototypeRef portRef = getAssignment(sn).PortPrototypeRef.Value;
                setAssignment(sn, null);
                OnPropertyChanged(property);
                if (portRef != null && AskUserDeletePort())
                {
                    // Only reached when the assignment referenced a port. Without one, the user is
                    // not asked.
                    portRef.DeleteForComfortableAccess();
                }
            }
            OnPropertyChanged(property);
        }

        /// <summary>
        /// Only an explicit Yes deletes the port; any other result keeps it.
        /// </summary>
        private static bool AskUserDeletePort()
        {
            return SoftwareSystemsMessages.DeletePortPrototypeQuestionMessage().Submit().Display().DialogResult ==
                   DialogResultCode.Yes;
        }
        #endregion

        #region CurrentMode

        /// <summary>
        /// Every role wrapper below ignores the command parameter and only binds the shared helpers
        /// to its role's getter, setter and display name.
        /// </summary>
        private bool CanAddEcuMCurrentMode(object obj)
        {
            return CanAddEcuM(es => es.GetCurrentModePort());
        }

        /// <summary>
        /// Names the port currentMode and looks for the mode switch interface EcuM_CurrentMode.
        /// This is the only role whose add also triggers MapCurrentModeToIdt.
        /// </summary>
        private void AddEcuMCurrentMode(object obj)
        {
            AddEcuM(es => es.GetCurrentModePort(), (es, e) => es.SetCurrentModePort(e), () => EcuMCurrentModeName,
                    "EcuM_CurrentMode", "MODE-SWITCH-INTERFACE", "currentMode");
        }

        private bool CanSelectEcuMCurrentMode(object obj)
        {
            return CanSelectEcuM();
        }

        private void SelectEcuMCurrentMode(object obj)
        {
            SelectEcuM((es, e) => es.SetCurrentModePort(e), () => EcuMCurrentModeName);
        }

        private bool CanPropertiesEcuMCurrentMode(object obj)
        {
            return CanPropertiesEcuM(es => es.GetCurrentModePort());
        }

        private void PropertiesEcuMCurrentMode(object obj)
        {
            PropertiesEcuM(es => es.GetCurrentModePort(), () => EcuMCurrentModeName);
        }

        private bool CanDeleteEcuMCurrentMode(object obj)
        {
            return CanDeleteEcuM(es => es.GetCurrentModePort());
        }

        private void DeleteEcuMCurrentMode(object obj)
        {
            DeleteEcuM(es => es.GetCurrentModePort(), (es, e) => es.SetCurrentModePort(e), () => EcuMCurrentModeName);
        }

        #endregion

        #region BootTarget

        private bool CanAddEcuMBootTarget(object obj)
        {
            return CanAddEcuM(es => es.GetBootTargetPort());
        }

        /// <summary>
        /// Names the port bootTarget and resolves the client-server interface EcuM_BootTarget,
        /// importing the EcuM arxml if the user agrees.
        /// </summary>
        private void AddEcuMBootTarget(object obj)
        {
            AddEcuM(es => es.GetBootTargetPort(), (es, e) => es.SetBootTargetPort(e), () => EcuMBootTargetName,
                    "EcuM_BootTarget", "CLIENT-SERVER-INTERFACE", "bootTarget");
        }

        private bool CanSelectEcuMBootTarget(object obj)
        {
            return CanSelectEcuM();
        }

        private void SelectEcuMBootTarget(object obj)
        {
            SelectEcuM((es, e) => es.SetBootTargetPort(e), () => EcuMBootTargetName);
        }

        private bool CanPropertiesEcuMBootTarget(object obj)
        {
            return CanPropertiesEcuM(es => es.GetBootTargetPort());
        }

        private void PropertiesEcuMBootTarget(object obj)
        {
            PropertiesEcuM(es => es.GetBootTargetPort(), () => EcuMBootTargetName);
        }

        private bool CanDeleteEcuMBootTarget(object obj)
        {
            return CanDeleteEcuM(es => es.GetBootTargetPort());
        }

        private void DeleteEcuMBootTarget(object obj)
        {
            DeleteEcuM(es => es.GetBootTargetPort(), (es, e) => es.SetBootTargetPort(e), () => EcuMBootTargetName);
        }

        #endregion

        #region ShutdownTarget

        private bool CanAddEcuMShutdownTarget(object obj)
        {
            return CanAddEcuM(es => es.GetShutdownTargetPort());
        }

        /// <summary>
        /// Names the port shutdownTarget and resolves the client-server interface
        /// EcuM_ShutdownTarget the same way.
        /// </summary>
        private void AddEcuMShutdownTarget(object obj)
        {
            AddEcuM(es => es.GetShutdownTargetPort(), (es, e) => es.SetShutdownTargetPort(e),
                    () => EcuMShutdownTargetName, "EcuM_ShutdownTarget", "CLIENT-SERVER-INTERFACE", "shutdownTarget");
        }

        private bool CanSelectEcuMShutdownTarget(object obj)
        {
            return CanSelectEcuM();
        }

        private void SelectEcuMShutdownTarget(object obj)
        {
            SelectEcuM((es, e) => es.SetShutdownTargetPort(e), () => EcuMShutdownTargetName);
        }

        private bool CanPropertiesEcuMShutdownTarget(object obj)
        {
            return CanPropertiesEcuM(es => es.GetShutdownTargetPort());
        }

        private void PropertiesEcuMShutdownTarget(object obj)
        {
            PropertiesEcuM(es => es.GetShutdownTargetPort(), () => EcuMShutdownTargetName);
        }

        private bool CanDeleteEcuMShutdownTarget(object obj)
        {
            return CanDeleteEcuM(es => es.GetShutdownTargetPort());
        }

        private void DeleteEcuMShutdownTarget(object obj)
        {
            DeleteEcuM(es => es.GetShutdownTargetPort(), (es, e) => es.SetShutdownTargetPort(e),
                       () => EcuMShutdownTargetName);
        }

        #endregion

        #region StateRequest

        private bool CanAddEcuMStateRequest(object obj)
        {
            return CanAddEcuM(es => es.GetStateRequestPort());
        }

        /// <summary>
        /// Names the port stateRequest and resolves the client-server interface EcuM_StateRequest
        /// the same way.
        /// </summary>
        private void AddEcuMStateRequest(object obj)
        {
            AddEcuM(es => es.GetStateRequestPort(), (es, e) => es.SetStateRequestPort(e), () => EcuMStateRequestName,
                    "EcuM_StateRequest", "CLIENT-SERVER-INTERFACE", "stateRequest");
        }

        private bool CanSelectEcuMStateRequest(object obj)
        {
            return CanSelectEcuM();
        }

        private void SelectEcuMStateRequest(object obj)
        {
            SelectEcuM((es, e) => es.SetStateRequestPort(e), () => EcuMStateRequestName);
        }

        private bool CanPropertiesEcuMStateRequest(object obj)
        {
            return CanPropertiesEcuM(es => es.GetStateRequestPort());
        }

        private void PropertiesEcuMStateRequest(object obj)
        {
            PropertiesEcuM(es => es.GetStateRequestPort(), () => EcuMStateRequestName);
        }

        private bool CanDeleteEcuMStateRequest(object obj)
        {
            return CanDeleteEcuM(es => es.GetStateRequestPort());
        }

        private void DeleteEcuMStateRequest(object obj)
        {
            DeleteEcuM(es => es.GetStateRequestPort(), (es, e) => es.SetStateRequestPort(e), () => EcuMStateRequestName);
        }

        #endregion

        #region AlarmClock

        private bool CanAddEcuMAlarmClock(object obj)
        {
            return CanAddEcuM(es => es.GetAlarmClockPort());
        }

        private void AddEcuMAlarmClock(object obj)
        {
            // Only the port name is passed, so interfaceName and interfaceType stay null and
            // AddEcuM skips the interface lookup and import prompt entirely.
            AddEcuM(es => es.GetAlarmClockPort(), (es, e) => es.SetAlarmClockPort(e), () => EcuMAlarmClockName,
                    portName: "alarmClock");
        }

        private bool CanSelectEcuMAlarmClock(object obj)
        {
            return CanSelectEcuM();
        }

        private void SelectEcuMAlarmClock(object obj)
        {
            SelectEcuM((es, e) => es.SetAlarmClockPort(e), () => EcuMAlarmClockName);
        }

        private bool CanPropertiesEcuMAlarmClock(object obj)
        {
            return CanPropertiesEcuM(es => es.GetAlarmClockPort());
        }

        private void PropertiesEcuMAlarmClock(object obj)
        {
            PropertiesEcuM(es => es.GetAlarmClockPort(), () => EcuMAlarmClockName);
        }

        private bool CanDeleteEcuMAlarmClock(object obj)
        {
            return CanDeleteEcuM(es => es.GetAlarmClockPort());
        }

        private void DeleteEcuMAlarmClock(object obj)
        {
            DeleteEcuM(es => es.GetAlarmClockPort(), (es, e) => es.SetAlarmClockPort(e), () => EcuMAlarmClockName);
        }

        #endregion

        #region Time

        private bool CanAddEcuMTime(object obj)
        {
            return CanAddEcuM(es => es.GetTimePort());
        }

        private void AddEcuMTime(object obj)
        {
            // Like the alarm clock role, no interface is given, so the new port time is created
            // and assigned without a required interface.
            AddEcuM(es => es.GetTimePort(), (es, e) => es.SetTimePort(e), () => EcuMTimeName, portName: "time");
        }

        private bool CanSelectEcuMTime(object obj)
        {
            return CanSelectEcuM();
        }

        private void SelectEcuMTime(object obj)
        {
            SelectEcuM((es, e) => es.SetTimePort(e), () => EcuMTimeName);
        }

        private bool CanPropertiesEcuMTime(object obj)
        {
            return CanPropertiesEcuM(es => es.GetTimePort());
        }

        private void PropertiesEcuMTime(object obj)
        {
            PropertiesEcuM(es => es.GetTimePort(), () => EcuMTimeName);
        }

        private bool CanDeleteEcuMTime(object obj)
        {
            return CanDeleteEcuM(es => es.GetTimePort());
        }

        private void DeleteEcuMTime(object obj)
        {
            DeleteEcuM(es => es.GetTimePort(), (es, e) => es.SetTimePort(e), () => EcuMTimeName);
        }
        #endregion

        /// <summary>
        /// Row factory for the AssignedPorts grid. It adds a new assignment to the element's
        /// collection and returns it, or null when TryAddNew reports failure.
        /// </summary>
        private IRoleBasedPortAssignment CreatePortAssignment()
        {
            IRoleBasedPortAssignment result;
            return Element.AssignedPorts.TryAddNew(out result, true)
                       ? result
                       : null;
        }

        /// <summary>
        /// Row factory for the AssignedDatas grid, with the same contract as CreatePortAssignment.
        /// </summary>
        private IRoleBasedDataAssignment CreateDataAssignment()
        {
            IRoleBasedDataAssignment result;
            return Element.AssignedDatas.TryAddNew(out result, true)
                       ? result
                       : null;
        }
    }
}
