/*
 * Edits the NV RAM configuration of a service dependency for a property page. The page holds the
 * chosen use case and the role-based port, data and data-type assignments, all stored on the
 * ISwcServiceDependency. Display properties find the first assignment for a role name such as
 * "NvMAdmin", "ramBlock" or "temporaryRamBlock" and format it as text. Lazily created
 * RelayCommands add, select, delete or open those assignments, then raise PropertyChanged so
 * bindings read the model again. Every command created is kept in commandList so Dispose can
 * release them together. CheckConfigType (also run by Refresh) caches the use case in
 * currentConfigType, and the IsConfigType setters change it by asking the dependency to build the
 * matching structure. NvData ports are kept in portsList and shown through a grid collection view
 * model.
 */
#region Using directives

using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.AutosarParameterRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.RoleBasedPortAssignmentSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

#endregion

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.
    Autosar403.SWComponentTemplate.InternalBehavior
{
    /// <summary>
    /// The view model of a nv block configuration.
    /// </summary>
    public class NvBlockConfigurationViewModel : BasePropertyChanged
    {
        #region Constructor
        /// <summary>
        /// Creates an instance of the NvBlockConfigurationViewModel class.
        /// </summary>
        /// <param name="serviceDependency">Service dependency with use case definition.</param>
        /// <param name="ownerView">The view model of the property view</param>
        public NvBlockConfigurationViewModel(ISwcServiceDependency
            serviceDependency, IPropertyViewModel ownerView)
        {
            // The service dependency is the one store that every getter and command reads and
            // writes. ownerView supplies the dialog manager and receives the forwarded error
            // states.
            this.serviceDependency = serviceDependency;
            this.ownerView = ownerView;
            // The command getters below fill this list as they first create each command, so
            // Dispose can reach all of them without knowing which ones were ever requested.
            commandList = new List<RelayCommand>();
        }

        /// <summary>
        /// Disposes the commands when the instance is finalized.
        /// </summary>
        ~NvBlockConfigurationViewModel()
        {
            // Dispose runs only while a command list exists. Dispose itself replaces the list with
            // a new empty one rather than setting it to null.
            if (commandList != null)
            {
                Dispose();
            }
        }
        #endregion

        #region Public members
        /// <summary>
        /// Gets the text of the admin interface.
        /// </summary>
        public string AdminInterface
        {
            get
            {
                // Shows "portName: interfaceName" for the port of the first "NvMAdmin" port
                // assignment, or empty text when there is no such assignment or it has no port.
                // The add, delete and properties predicates test this string for emptiness to
                // decide whether their commands can run.
                return CreatePortInterfaceName(GetAdminInterfacePort());
            }
        }

        /// <summary>
        /// Gets the command to add admin interface.
        /// </summary>
        public ICommand CmdAddAdminInterface
        {
            get
            {
                // Each command is built on first access and then reused, so its can-execute
                // predicate is bound once. Adding is enabled only while no admin port is shown,
                // the opposite of the delete and properties commands for the same role.
                if (cmdAddAdminInterface == null)
                {
                    cmdAddAdminInterface =
                        new RelayCommand(AddAdminBluePrint,
                        ExistAdminInterfaceNegation);
                    commandList.Add(cmdAddAdminInterface);
                }

                return cmdAddAdminInterface;
            }
        }

        /// <summary>
        /// Gets the command to add mirror interface.
        /// </summary>
        public ICommand CmdAddMirrorInterface
        {
            get
            {
                if (cmdAddMirrorInterface == null)
                {
                    // Enabled only while MirrorInterface is empty. Running it finds or imports the
                    // "NvMMirror" blueprint interface and creates a new provided port for that
                    // role.
                    cmdAddMirrorInterface =
                        new RelayCommand(AddNewMirrorInterfaceBluePrint,
                        ExistMirrorInterfaceNegation);
                    commandList.Add(cmdAddMirrorInterface);
                }

                return cmdAddMirrorInterface;
            }
        }

        /// <summary>
        /// Gets the command to add NotifyInitBlock interface.
        /// </summary>
        public ICommand CmdAddNotifyInitBlockInterface
        {
            get
            {
                if (cmdAddNotifyJobFinished == null)
                {
                    // Runs AddNotifyInitBlockBluePrint and is enabled only while no port is shown
                    // for the "NvMNotifyInitBlock" role. The new port is a provided port.
                    cmdAddNotifyJobFinished =
                        new RelayCommand(AddNotifyInitBlockBluePrint,
                        ExistNotifyInitBlockNegation);
                    commandList.Add(cmdAddNotifyJobFinished);
                }

                return cmdAddNotifyJobFinished;
            }
        }

        /// <summary>
        /// Gets the command to add NotifyJobFinished interface.
        /// </summary>
        public ICommand CmdAddNotifyJobFinished
        {
            get
            {
                if (cmdAddNotifyInitBlockInterface == null)
                {
                    // Runs AddNotifyJobFinishedBluePrint and is enabled only while
                    // NotifyJobFinishedInterface is empty. Like the mirror and init-block
                    // variants, it creates a provided port.
                    cmdAddNotifyInitBlockInterface =
                        new RelayCommand(AddNotifyJobFinishedBluePrint,
                        ExistNotifyJobFinishedNegation);
                    commandList.Add(cmdAddNotifyInitBlockInterface);
                }

                return cmdAddNotifyInitBlockInterface;
            }
        }

        /// <summary>
        /// Gets the command to add service interface.
        /// </summary>
        public ICommand CmdAddServiceInterface
        {
            get
            {
                if (cmdAddServiceInterface == null)
                {
                    // Enabled only while ServiceInterface is empty. Running it creates a required
                    // port typed by the "NvMService" interface, as the admin command does.
                    cmdAddServiceInterface =
                        new RelayCommand(AddNewServiceInterfaceBluePrint,
                        ExistServiceInterfaceNegation);
                    commandList.Add(cmdAddServiceInterface);
                }

                return cmdAddServiceInterface;
            }
        }

        /// <summary>
        /// Gets the command to delete admin interface.
        /// </summary>
        public ICommand CmdDeleteAdmin
        {
            get
            {
                if (cmdDeleteAdmin == null)
                {
                    // Enabled while an admin port is shown. Running it asks whether the port
                    // itself should be deleted as well, then removes every "NvMAdmin" assignment.
                    cmdDeleteAdmin = new RelayCommand(DeleteAdminInterface, ExistAdmin);
                    commandList.Add(cmdDeleteAdmin);
                }

                return cmdDeleteAdmin;
            }
        }

        /// <summary>
        /// Gets the command to delete default value interface.
        /// </summary>
        public ICommand CmdDeleteDefaultValue
        {
            get
            {
                if (cmdDeleteDefaultValue == null)
                {
                    // Enabled while DefaultValue has text. Running it removes every data
                    // assignment whose role is "defaultValue", not only the first one shown.
                    cmdDeleteDefaultValue
                        = new RelayCommand(DeleteDefaultValue, ExistsDefaultValue);
                    commandList.Add(cmdDeleteDefaultValue);
                }

                return cmdDeleteDefaultValue;
            }
        }

        /// <summary>
        /// Gets the command to delete mirror interface.
        /// </summary>
        public ICommand CmdDeleteMirrorInterface
        {
            get
            {
                if (cmdDeleteMirrorInterface == null)
                {
                    // Enabled while a mirror port is shown. Deletion goes through
                    // ClearRoleBasedPortAssignments, so the user is asked whether the port should
                    // be deleted too.
                    cmdDeleteMirrorInterface
                        = new RelayCommand(DeleteMirrorInterface, ExistMirrorInterface);
                    commandList.Add(cmdDeleteMirrorInterface);
                }

                return cmdDeleteMirrorInterface;
            }
        }

        /// <summary>
        /// Gets the command to delete NotifyInitBlock interface.
        /// </summary>
        public ICommand CmdDeleteNotifyInitBlock
        {
            get
            {
                if (cmdDeleteNotifyInitBlock == null)
                {
                    // Deletes the "NvMNotifyInitBlock" assignments. It is enabled only while that
                    // role has a port to show.
                    cmdDeleteNotifyInitBlock = new RelayCommand(DeleteInitBlockInterface,
                        ExistNotifyInitBlock);
                    commandList.Add(cmdDeleteNotifyInitBlock);
                }

                return cmdDeleteNotifyInitBlock;
            }
        }

        /// <summary>
        /// Gets the command to delete NotifyJobFinished interface.
        /// </summary>
        public ICommand CmdDeleteNotifyJobFinished
        {
            get
            {
                if (cmdDeleteNotifyJobFinished == null)
                {
                    // Deletes the "NvMNotifyJobFinished" assignments, with the same confirmation
                    // question about deleting the port.
                    cmdDeleteNotifyJobFinished = new RelayCommand(DeleteJobFinishedInterface,
                        ExistNotifyJobFinished);
                    commandList.Add(cmdDeleteNotifyJobFinished);
                }

                return cmdDeleteNotifyJobFinished;
            }
        }

        /// <summary>
        /// Gets the command to delete permanent ram block.
        /// </summary>
        public ICommand CmdDeleteRamBlock
        {
            get
            {
                if (cmdDeleteRamBlock == null)
                {
                    // Deleting the permanent RAM block clears the PIM and data element references
                    // of the "ramBlock" assignment but keeps the assignment itself.
                    cmdDeleteRamBlock = new RelayCommand(DeletePermanentRamBlock,
                        ExistsRamBlock);
                    commandList.Add(cmdDeleteRamBlock);
                }

                // Every read of this property also raises a change notification for
                // PermanentRamBlock, so fetching the command makes bindings re-read that text.
                OnPropertyChanged(nameof(PermanentRamBlock));
                return cmdDeleteRamBlock;
            }
        }

        /// <summary>
        /// Gets the command to delete service interface.
        /// </summary>
        public ICommand CmdDeleteServiceInterface
        {
            get
            {
                if (cmdDeleteServiceInterface == null)
                {
                    // Removes every "NvMService" assignment after the delete-port question. It is
                    // enabled only while ServiceInterface has text.
                    cmdDeleteServiceInterface = new RelayCommand(DeleteServiceInterface,
                        ExistServiceInterface);
                    commandList.Add(cmdDeleteServiceInterface);
                }

                return cmdDeleteServiceInterface;
            }
        }

        /// <summary>
        /// Gets the command to delete temp ram block.
        /// </summary>
        public ICommand CmdDeleteTempRamBlock
        {
            get
            {
                if (cmdDeleteTempRamBlock == null)
                {
                    // Enabled while TempRamBlock has text. Running it removes all data-type
                    // assignments whose role is "temporaryRamBlock".
                    cmdDeleteTempRamBlock = new RelayCommand(DeleteTempRamBlock,
                        ExistTempRamBlockInterface);
                    commandList.Add(cmdDeleteTempRamBlock);
                }

                return cmdDeleteTempRamBlock;
            }
        }

        /// <summary>
        /// Gets the command to select admin interface.
        /// </summary>
        public ICommand CmdLibraryAdmin
        {
            get
            {
                if (cmdLibraryAdmin == null)
                {
                    // The library commands have no can-execute predicate, so they are always
                    // enabled. Selecting replaces the port of the existing role assignment or
                    // creates one. The admin dialog offers only required ports whose client-server
                    // interface is named "NvMAdmin".
                    cmdLibraryAdmin = new RelayCommand(SelectAdminInterface);
                    commandList.Add(cmdLibraryAdmin);
                }

                return cmdLibraryAdmin;
            }
        }

        /// <summary>
        /// Gets the command to select default value for port element in the library.
        /// </summary>
        public ICommand CmdLibraryDefaultValue
        {
            get
            {
                if (cmdLibraryDefaultValue == null)
                {
                    // Opens a single-selection dialog over the behaviour's per-instance and shared
                    // parameters. The result becomes the "defaultValue" data assignment.
                    cmdLibraryDefaultValue = new RelayCommand(SelectDefaultValue);
                    commandList.Add(cmdLibraryDefaultValue);
                }

                return cmdLibraryDefaultValue;
            }
        }

        /// <summary>
        /// Gets the command to select mirror interface.
        /// </summary>
        public ICommand CmdLibraryMirrorInterface
        {
            get
            {
                if (cmdLibraryMirrorInterface == null)
                {
                    // The mirror selection offers only provided ports typed by a client-server
                    // interface named "NvMMirror", rooted at the component that owns the
                    // behaviour.
                    cmdLibraryMirrorInterface =
                        new RelayCommand(SelectMirrorInterface);
                    commandList.Add(cmdLibraryMirrorInterface);
                }

                return cmdLibraryMirrorInterface;
            }
        }

        /// <summary>
        /// Gets the command to select NotifyInitBlock interface.
        /// </summary>
        public ICommand CmdLibraryNotifyInitBlock
        {
            get
            {
                if (cmdLibraryNotifyInitBlock == null)
                {
                    // The init-block selection accepts provided ports whose client-server
                    // interface is named "NvMNotifyInitBlock".
                    cmdLibraryNotifyInitBlock =
                        new RelayCommand(SelectNotifyInitBlockInterface);
                    commandList.Add(cmdLibraryNotifyInitBlock);
                }

                return cmdLibraryNotifyInitBlock;
            }
        }

        /// <summary>
        /// Gets the command to select NotifyJobFinished interface.
        /// </summary>
        public ICommand CmdLibraryNotifyJobFinished
        {
            get
            {
                if (cmdLibraryNotifyJobFinished == null)
                {
                    // The job-finished selection accepts provided ports whose client-server
                    // interface is named "NvMNotifyJobFinished".
                    cmdLibraryNotifyJobFinished =
                        new RelayCommand(SelectNotifyJobFinishedInterface);
                    commandList.Add(cmdLibraryNotifyJobFinished);
                }

                return cmdLibraryNotifyJobFinished;
            }
        }

        /// <summary>
        /// Gets the command to select permanent ram block for port element in the library.
        /// </summary>
        public ICommand CmdLibraryRamBlock
        {
            get
            {
                if (cmdLibraryRamBlock == null)
                {
                    // Opens the RAM block dialog for the behaviour, preselecting the current
                    // variable or PIM. The choice is written to the "ramBlock" data assignment.
                    cmdLibraryRamBlock = new RelayCommand(SelectPermanentRamBlock);
                    commandList.Add(cmdLibraryRamBlock);
                }

                return cmdLibraryRamBlock;
            }
        }

        /// <summary>
        /// Gets the command to select service interface.
        /// </summary>
        public ICommand CmdLibraryServiceInterface
        {
            get
            {
                if (cmdLibraryServiceInterface == null)
                {
                    // The service selection accepts required ports whose client-server interface
                    // is named "NvMService".
                    cmdLibraryServiceInterface =
                        new RelayCommand(SelectServiceInterface);
                    commandList.Add(cmdLibraryServiceInterface);
                }

                return cmdLibraryServiceInterface;
            }
        }

        /// <summary>
        /// Gets the command to select temp ram block.
        /// </summary>
        public ICommand CmdLibraryTempRamBlock
        {
            get
            {
                if (cmdLibraryTempRamBlock == null)
                {
                    // Picks an implementation data type and, on confirmation, replaces every
                    // "temporaryRamBlock" data-type assignment with a single new one.
                    cmdLibraryTempRamBlock = new RelayCommand(SelectTempRamBlock);
                    commandList.Add(cmdLibraryTempRamBlock);
                }

                return cmdLibraryTempRamBlock;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of admin interface.
        /// </summary>
        public ICommand CmdPropertiesAdminInterface
        {
            get
            {
                if (cmdPropertiesAdminInterface == null)
                {
                    // The properties commands share the existence predicates of the matching
                    // delete commands, so they are disabled whenever nothing is assigned for their
                    // role.
                    cmdPropertiesAdminInterface =
                        new RelayCommand(ShowPropertiesAdminInterface,
                        ExistAdmin);
                    commandList.Add(cmdPropertiesAdminInterface);
                }

                return cmdPropertiesAdminInterface;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of the default value element.
        /// </summary>
        public ICommand CmdPropertiesDefaultValue
        {
            get
            {
                if (cmdPropertiesDefaultValue == null)
                {
                    // Opens the property dialog of the local parameter behind the "defaultValue"
                    // assignment, and only while DefaultValue has text.
                    cmdPropertiesDefaultValue =
                        new RelayCommand(ShowPropertiesDefaultValue,
                        ExistsDefaultValue);
                    commandList.Add(cmdPropertiesDefaultValue);
                }

                return cmdPropertiesDefaultValue;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of mirror interface.
        /// </summary>
        public ICommand CmdPropertiesMirrorInterface
        {
            get
            {
                if (cmdPropertiesMirrorInterface == null)
                {
                    // Opens the mirror port's property dialog. Afterwards MirrorInterface is
                    // re-notified, because the dialog may have renamed the port or changed its
                    // interface.
                    cmdPropertiesMirrorInterface =
                        new RelayCommand(ShowPropertiesMirrorInterface,
                        ExistMirrorInterface);
                    commandList.Add(cmdPropertiesMirrorInterface);
                }

                return cmdPropertiesMirrorInterface;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of NotifyInitBlock interface.
        /// </summary>
        public ICommand CmdPropertiesNotifyInitBlockInterface
        {
            get
            {
                if (cmdPropertiesNotifyInitBlockInterface == null)
                {
                    // Opens the property dialog of the "NvMNotifyInitBlock" port when one is
                    // assigned.
                    cmdPropertiesNotifyInitBlockInterface =
                        new RelayCommand(ShowPropertiesInitBlockInterface,
                        ExistNotifyInitBlock);
                    commandList.Add(cmdPropertiesNotifyInitBlockInterface);
                }

                return cmdPropertiesNotifyInitBlockInterface;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of NotifyJobFinished interface.
        /// </summary>
        public ICommand CmdPropertiesNotifyJobFinishedInterface
        {
            get
            {
                if (cmdPropertiesNotifyJobFinishedInterface == null)
                {
                    // Opens the property dialog of the "NvMNotifyJobFinished" port when one is
                    // assigned.
                    cmdPropertiesNotifyJobFinishedInterface =
                        new RelayCommand(ShowPropertiesNotifyJobFinishedInterface,
                        ExistNotifyJobFinished);
                    commandList.Add(cmdPropertiesNotifyJobFinishedInterface);
                }

                return cmdPropertiesNotifyJobFinishedInterface;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of the permanent ram block.
        /// </summary>
        public ICommand CmdPropertiesPermanetRamBlock
        {
            get
            {
                if (cmdPropertiesCmdPermanetRamBlock == null)
                {
                    // Opens the dialog of whatever GetFirstPermanentRamBlockVdp returns: a local
                    // variable or a per-instance memory.
                    cmdPropertiesCmdPermanetRamBlock =
                        new RelayCommand(ShowPropertiesPermanentRamBlock,
                        ExistsRamBlock);
                    commandList.Add(cmdPropertiesCmdPermanetRamBlock);
                }

                return cmdPropertiesCmdPermanetRamBlock;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of service interface.
        /// </summary>
        public ICommand CmdPropertiesServiceInterface
        {
            get
            {
                if (cmdPropertiesServiceInterface == null)
                {
                    // Opens the property dialog of the "NvMService" port when one is assigned.
                    cmdPropertiesServiceInterface =
                        new RelayCommand(ShowPropertiesServiceInterface,
                        ExistServiceInterface);
                    commandList.Add(cmdPropertiesServiceInterface);
                }

                return cmdPropertiesServiceInterface;
            }
        }

        /// <summary>
        /// Gets the command to show the properties of the temp ram block.
        /// </summary>
        public ICommand CmdPropertiesTempRamBlock
        {
            get
            {
                if (cmdPropertiesTempRamBlock == null)
                {
                    // Opens the dialog of the implementation data type behind the first
                    // "temporaryRamBlock" data-type assignment.
                    cmdPropertiesTempRamBlock =
                        new RelayCommand(ShowPropertiesTempRamBlockInterface,
                        ExistTempRamBlockInterface);
                    commandList.Add(cmdPropertiesTempRamBlock);
                }

                return cmdPropertiesTempRamBlock;
            }
        }

        /// <summary>
        /// Gets the command to clear service flags.
        /// </summary>
        public ICommand CmdClearServiceFlags
        {
            get
            {
                if (cmdClearServiceFlags == null)
                {
                    // Removes the port assignments whose interface service flag contradicts the
                    // current use case, but leaves the ports themselves in the component.
                    cmdClearServiceFlags = new RelayCommand(ClearServiceFlags);
                    commandList.Add(cmdClearServiceFlags);
                }

                return cmdClearServiceFlags;
            }
        }

        /// <summary>
        /// Gets the command to clear service flags and ports.
        /// </summary>
        public ICommand CmdClearServiceFlagsAndPorts
        {
            get
            {
                if (cmdClearServiceFlagsAndPorts == null)
                {
                    // Like the command above, but it also deletes each mismatching port before
                    // removing its assignment.
                    cmdClearServiceFlagsAndPorts = new RelayCommand(ClearServiceFlagsAndPorts);
                    commandList.Add(cmdClearServiceFlagsAndPorts);
                }

                return cmdClearServiceFlagsAndPorts;
            }
        }

        /// <summary>
        /// Gets/sets the text of the default value interface.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                // Reads the LocalParameterRef of the first "defaultValue" data assignment. If the
                // assignment is missing or has no parameter element, the result is empty text, and
                // empty text is also returned whenever returnEmptyString is set.
                ILocalParameterRef ldp = GetFirstDefaultValuePdp();
                if (ldp != null && !returnEmptyString)
                {
                    return ldp.ShortName.Value;
                }

                return string.Empty;
            }
            // The setter discards the value. The default value changes only through the select and
            // delete commands.
            set
            { }
        }

        /// <summary>
        /// Gets/sets if config type of MirrorIf is selected.
        /// </summary>
        public bool IsConfigTypeMirrorIf
        {
            get
            {
                return currentConfigType == NvRamUseCaseEnum.MirrorIf;
            }
            set
            {
                // Only a write of true acts, and only when it changes the use case. A false write,
                // or true for the type already chosen, leaves the model untouched.
                if (value == true && currentConfigType !=
                    NvRamUseCaseEnum.MirrorIf)
                {
                    currentConfigType = NvRamUseCaseEnum.MirrorIf;
                    serviceDependency.TryCreateNvRamUseCase(NvRamUseCaseEnum.MirrorIf);
                    ShowConfigurationTypeWarningMessage = false;
                    // An empty property name tells bindings that every property may have changed.
                    // This is needed because the use case affects nearly every displayed value and
                    // command state.
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets/sets if config type of PermanentRam is selected.
        /// </summary>
        public bool IsConfigTypePermanentRam
        {
            get
            {
                return currentConfigType == NvRamUseCaseEnum.PermanentRam;
            }
            set
            {
                if (value == true && currentConfigType !=
                    NvRamUseCaseEnum.PermanentRam)
                {
                    currentConfigType = NvRamUseCaseEnum.PermanentRam;
                    serviceDependency.TryCreateNvRamUseCase(NvRamUseCaseEnum.PermanentRam);
                    ShowConfigurationTypeWarningMessage = false;
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets/sets if config type of ProvidedSWC is selected.
        /// </summary>
        public bool IsConfigTypeProvidedSwc
        {
            get
            {
                return currentConfigType == NvRamUseCaseEnum.ProvidedSWC;
            }
            set
            {
                if (value == true && currentConfigType !=
                    NvRamUseCaseEnum.ProvidedSWC)
                {
                    currentConfigType = NvRamUseCaseEnum.ProvidedSWC;
                    serviceDependency.TryCreateNvRamUseCase(NvRamUseCaseEnum.ProvidedSWC);
                    // ProvidedSWC also calls Refresh, which rebuilds the NvData port list and
                    // re-reads the use case through CheckConfigType. The warning flag is then
                    // cleared after that re-read.
                    Refresh();
                    ShowConfigurationTypeWarningMessage = false;
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets/sets if config type of TemporaryRam is selected.
        /// </summary>
        public bool IsConfigTypeTemporaryRam
        {
            get
            {
                return currentConfigType == NvRamUseCaseEnum.TemporaryRam;
            }
            set
            {
                if (value == true && currentConfigType !=
                    NvRamUseCaseEnum.TemporaryRam)
                {
                    currentConfigType = NvRamUseCaseEnum.TemporaryRam;
                    serviceDependency.TryCreateNvRamUseCase(NvRamUseCaseEnum.TemporaryRam);
                    ShowConfigurationTypeWarningMessage = false;
                    // An empty string literal has the same meaning as string.Empty here: a
                    // notification for all properties.
                    OnPropertyChanged("");
                }
            }
        }

        /// <summary>
        /// Gets if config type of TemporaryRam or MirrorIf is selected.
        /// </summary>
        public bool IsConfigTypeTemporaryRamOrMirrorInterface
        {
            get
            {
                // Combines two of the four exclusive use-case flags. When the state is
                // ProvidedSWC, PermanentRam or Undefined, the result is false.
                return IsConfigTypeMirrorIf || IsConfigTypeTemporaryRam;
            }
        }

        /// <summary>
        /// Gets the text of the MirrorInterface.
        /// </summary>
        public string MirrorInterface
        {
            get
            {
                // Formatted like AdminInterface, but for the first "NvMMirror" assignment.
                return CreatePortInterfaceName(GetMirrorInterfacePort());
            }
        }

        /// <summary>
        /// Gets the text of the NotifyInitBlockInterface.
        /// </summary>
        public string NotifyInitBlockInterface
        {
            get
            {
                // Formatted text for the first "NvMNotifyInitBlock" assignment's port, or empty
                // text.
                return CreatePortInterfaceName(GetNotifyInitBlockInterfacePort());
            }
        }

        /// <summary>
        /// Gets the text of the NotifyJobFinishedInterface.
        /// </summary>
        public string NotifyJobFinishedInterface
        {
            get
            {
                // Formatted text for the first "NvMNotifyJobFinished" assignment's port, or empty
                // text.
                return CreatePortInterfaceName(GetNotifyJobFinishedInterfacePort());
            }
        }

        /// <summary>
        /// Gets the grid collection view model of NvDataPorts.
        /// </summary>
        public GridCollectionViewModel<IPortPrototype, NvDataPortWrapper>
            NvDataPortWrapperGcVm
        {
            get
            {
                if (nvDataPortWrapperGcVm == null)
                {
                    // Created on first access over the shared portsList set. The delete callbacks
                    // remove one or several ports, and the select callback opens the
                    // multi-selection port dialog. RefreshNvDataPorts reads this property, so the
                    // first refresh forces its creation.
                    nvDataPortWrapperGcVm =
                        new GridCollectionViewModel<IPortPrototype, NvDataPortWrapper>(
                        portsList,
                        DeleteNvDataPort,
                        DeleteNvDataPorts,
                        SelectNvDataPort,
                        ownerView);
                }

                return nvDataPortWrapperGcVm;
            }
        }

        /// <summary>
        /// Gets the text of the permanent ram block.
        /// </summary>
        public string PermanentRamBlock
        {
            get
            {
                // The text comes from the first "ramBlock" assignment: the local variable of its
                // data element when that element exists, otherwise its PIM reference.
                IIdentifiable vdp = GetFirstPermanentRamBlockVdp();
                if (vdp != null)
                {
                    return vdp.ShortName.Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the the text of the service interface.
        /// </summary>
        public string ServiceInterface
        {
            get
            {
                return CreatePortInterfaceName(GetServiceInterfacePort());
            }
        }

        /// <summary>
        /// Gets/sets if a warning message will be displayed.
        /// </summary>
        public bool ShowConfigurationTypeWarningMessage
        {
            // CheckConfigType sets this flag when the dependency reports Undefined, and each
            // IsConfigType setter clears it after a type is chosen. The private setter raises its
            // own notification.
            get { return showConfigurationTypeWarningMessage; }
            private set
            {
                showConfigurationTypeWarningMessage = value;
                OnPropertyChanged(nameof(ShowConfigurationTypeWarningMessage));
            }
        }

        /// <summary>
        /// Gets a value indicating the visibility of the repair message.
        /// </summary>
        public bool ShowRepairMessage => !string.IsNullOrEmpty(repairMessageText);

        /// <summary>
        /// Gets a value indicating the repair message.
        /// </summary>
        public string RepairMessageText
        {
            get
            {
                // Puts the resource prefix before the repair text that GetNvRamUseCase filled in,
                // then cuts the result at 400 characters. For example, a 450-character message
                // shows its first 400 characters plus "...", 403 in all. When the text is null,
                // concatenation treats it as empty and only the prefix remains.
                var message = Resources.InvalidOrUnknownRoles + repairMessageText;
                const int maximumMessageLength = 400;
                if (message.Length > maximumMessageLength)
                {
                    message = message.Substring(0, maximumMessageLength) + "...";
                }

                return message;
            }
        }

        /// <summary>
        /// Gets a value indicating the visibility of the nvm interfaces.
        /// </summary>
        public bool ShowNvmInterfaces =>
            IsConfigTypePermanentRam || IsConfigTypeTemporaryRam || IsConfigTypePermanentRam
               || IsConfigTypeMirrorIf || IsConfigTypeTemporaryRamOrMirrorInterface || IsConfigTypeProvidedSwc;

        /// <summary>
        /// Gets the command to update the use case structure.
        /// </summary>
        public ICommand RepairStructureCommand
        {
            get
            {
                // Built lazily like the other commands, with no can-execute predicate.
                if (repairStructureCommand == null)
                {
                    repairStructureCommand = new RelayCommand(RepairStructure);
                    commandList.Add(repairStructureCommand);
                }

                return repairStructureCommand;
            }
        }

        /// <summary>
        /// Asks the dependency again to build the structure for the cached use case. It then clears
        /// the repair text so ShowRepairMessage turns false, and notifies all properties.
        /// </summary>
        private void RepairStructure(object obj)
        {
            serviceDependency.TryCreateNvRamUseCase(currentConfigType);
            repairMessageText = null;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Gets the text of the temp ram block.
        /// </summary>
        public string TempRamBlock
        {
            get
            {
                // Uses the implementation data type of the first "temporaryRamBlock" data-type
                // assignment. The result is empty when there is none or when returnEmptyString is
                // set.
                IImplementationDataType idt = GetFirstTempRamBlockIdt();
                if (idt != null && !returnEmptyString)
                {
                    return idt.ShortName.Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the visibility of the MismatchedInterfacesWarning.
        /// </summary>
        public bool MismatchedInterfacesVisible
        {
            get
            {
                // For the three NvM-side use cases, any assigned port whose interface has a
                // calculated service flag of false raises the warning. For ProvidedSWC, a flag of
                // true raises it. If the port, interface or flag is missing, the null-conditional
                // chain yields null, which equals neither false nor true, so such assignments
                // never count.
                if ((IsConfigTypeMirrorIf || IsConfigTypePermanentRam || IsConfigTypeTemporaryRam)
                    && serviceDependency.AssignedPorts.Any(x =>
                        x.PortPrototypeRef.Value?.GetInterface()?.IsService?.Value?.CalculatedValue() == false))
                {
                    return true;
                }

                if (IsConfigTypeProvidedSwc
                    && serviceDependency.AssignedPorts.Any(x =>
                    x.PortPrototypeRef.Value?.GetInterface()?.IsService?.Value?.CalculatedValue() == true))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the message of the MismatchedInterfacesWarning.
        /// </summary>
        public string MismatchServiceFlagMessage
        {
            get
            {
                // ProvidedSWC gets the first resource message. Every other use case, including
                // Undefined, gets the second.
                return IsConfigTypeProvidedSwc ?
                    Resources.InfoMessageWrongNvInterfaceServiceFlags1 :
                    Resources.InfoMessageWrongNvInterfaceServiceFlags2;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Checks the configuration type.
        /// </summary>
        public void CheckConfigType()
        {
            // GetNvRamUseCase returns the stored use case and fills repairMessageText through its
            // out parameter, so the repair banner follows each check. The type warning shows only
            // for Undefined.
            currentConfigType = serviceDependency.GetNvRamUseCase(out repairMessageText);

            ShowConfigurationTypeWarningMessage =
                currentConfigType == NvRamUseCaseEnum.Undefined;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Disposes the instance of the view model.
        /// </summary>
        public void Dispose()
        {
            // Disposes every command created so far, then starts a fresh list so that commands
            // created later are still tracked. It also empties the NvData port set.
            commandList.ForEach(cmd => cmd.Dispose());
            commandList = new List<RelayCommand>();
            portsList.Clear();
        }

        /// <summary>
        /// Refresh the view model
        /// </summary>
        public void Refresh()
        {
            // NvData ports are rebuilt from the current assignments first, and then the use case
            // is read. The blanket notification in CheckConfigType therefore also covers the
            // refreshed grid.
            RefreshNvDataPorts(GetAllNvDataPorts());
            CheckConfigType();
        }

        /// <summary>
        /// Updates the error state of this instance and the owner instance.
        /// </summary>
        /// <param name="message">A message describing the errors.</param>
        /// <param name="propertyExpression">An expression specifying the property of the
        /// instance</param>
        /// <param name="errorType">Enum describing the severity of the error, default
        /// is error </param>
        public override void UpdateErrorState<T>(string message,
            Expression<Func<T>> propertyExpression, Core.Severity errorType = Core.Severity.Error)
        {
            // Records the error on this instance, then forwards it so the owning property view
            // shows the same state.
            base.UpdateErrorState(message, propertyExpression, errorType);

            ownerView.UpdateErrorState(message, propertyExpression, errorType);
        }

        /// <summary>
        /// Updates the error state of this instance and the owner instance.
        /// </summary>
        /// <param name="message">A message describing the errors.</param>
        /// <param name="propertyName">The name of the property of the instance</param>
        /// <param name="errorType">Enum describing the severity of the error, default
        /// is error </param>
        public override void UpdateErrorState(string message, string propertyName,
            Core.Severity errorType = Core.Severity.Error)
        {
            // Same forwarding as the expression overload, keyed by property name.
            base.UpdateErrorState(message, propertyName, errorType);

            ownerView.UpdateErrorState(message, propertyName, errorType);
        }

        internal void OnSelectedTabChange()
        {
            // A tab switch re-notifies all properties so the page shows model changes made while
            // it was hidden.
            OnPropertyChanged(string.Empty);
        }
        #endregion

        #region Private methods and properties
        private void AddAdminBluePrint(object obj)
        {
            // A null interface means either that the user refused the blueprint import or that the
            // interface is still missing after import. In both cases no port is created.
            var item = CreateOrGetManagementInterface("NvMAdmin");

            if (item == null)
            {
                return;
            }

            // The dependency's owner is the internal behaviour (the code casts it to
            // ISwcInternalBehavior elsewhere), and that behaviour's owner is the component whose
            // Ports collection receives the new required port.
            var port = ((ISwComponentType)serviceDependency.Owner.Owner).Ports.AddNewRPortPrototype(true);
            FillManagementPort(port, item, "NvMAdmin");

            OnPropertyChanged(nameof(AdminInterface));
        }

        private IClientServerInterface CreateOrGetManagementInterface(string interfaceName)
        {
            string[] packageName;
            string path;
            // ProvidedSWC looks for blueprints in the NvBlockSoftwareComponentType package and
            // file, while every other use case uses the NvM ones. Both files sit under the
            // BswModulesPath reported by the environment manager service.
            if (IsConfigTypeProvidedSwc)
            {
                packageName = new[] { "AUTOSAR_NvBlockSoftwareComponentType", "ClientServerInterfaces" };
                path = System.IO.Path.Combine(
                        Core.ServiceProvider.TryGetService<Core.Special.IEnvironmentManager>().BswModulesPath,
                        @"NvM\Config\torneTec\Autosar.NvBlockSoftwareComponentType.arxml"); ;
            }
            else
            {
                packageName = new[] { "AUTOSAR_NvM", "ClientServerInterfaces" };
                path = System.IO.Path.Combine(
                        Core.ServiceProvider.TryGetService<Core.Special.IEnvironmentManager>().BswModulesPath,
                        @"NvM\Config\torneTec\Autosar.NvM.arxml");
            }
            // The lookup runs before and after the import. If the interface is already in the
            // model, no question is asked, and a file that lacks it still yields null.
            if (GetInterfaceFromPackage(interfaceName,
                packageName, serviceDependency.RootAutosar) == null)
            {
                if (!AskUserImportBluePrintInterfaces())
                {
                    return null;
                }

                ownerView.DialogManager.ImportAutosar(
                    serviceDependency.RootAutosar, path, true);
            }

            return GetInterfaceFromPackage(interfaceName,
                packageName, serviceDependency.RootAutosar);
        }

        private void FillManagementPort(IPortPrototype port, IClientServerInterface iface,
            string interfaceName)
        {
            // The port gets a default name derived from the interface name within its owner. Next,
            // the role assignment is reused or created and pointed at the port. Only then is the
            // port typed with the interface.
            port.ShortName.Set(ElementNameHelper.CreateNewDefaultName(port.Owner, interfaceName));

            CreateOrGetRoleBasedPortAssignment(interfaceName).PortPrototypeRef.Set(port);

            port.TrySetInterface(iface, false);
        }

        private void AddNewMirrorInterfaceBluePrint(object obj)
        {
            // Same flow as AddAdminBluePrint, but for "NvMMirror" and with a provided port.
            var item = CreateOrGetManagementInterface("NvMMirror");

            if (item == null)
            {
                return;
            }

            var port = ((ISwComponentType)serviceDependency.Owner.Owner).Ports.AddNewPPortPrototype(true);
            FillManagementPort(port, item, "NvMMirror");

            OnPropertyChanged(nameof(MirrorInterface));
        }

        private void AddNewServiceInterfaceBluePrint(object obj)
        {
            // Same flow as AddAdminBluePrint, for "NvMService" with a required port.
            var item = CreateOrGetManagementInterface("NvMService");

            if (item == null)
            {
                return;
            }

            var port = ((ISwComponentType)serviceDependency.Owner.Owner).Ports.AddNewRPortPrototype(true);
            FillManagementPort(port, item, "NvMService");

            OnPropertyChanged(nameof(ServiceInterface));
        }

        private void AddNotifyInitBlockBluePrint(object obj)
        {
            // Same flow for "NvMNotifyInitBlock", using a provided port.
            var item = CreateOrGetManagementInterface("NvMNotifyInitBlock");

            if (item == null)
            {
                return;
            }

            var port = ((ISwComponentType)serviceDependency.Owner.Owner).Ports.AddNewPPortPrototype(true);
            FillManagementPort(port, item, "NvMNotifyInitBlock");

            OnPropertyChanged(nameof(NotifyInitBlockInterface));
        }

        private void AddNotifyJobFinishedBluePrint(object obj)
        {
            // Same flow for "NvMNotifyJobFinished", using a provided port.
            var item = CreateOrGetManagementInterface("NvMNotifyJobFinished");

            if (item == null)
            {
                return;
            }

            var port = ((ISwComponentType)serviceDependency.Owner.Owner).Ports.AddNewPPortPrototype(true);
            FillManagementPort(port, item, "NvMNotifyJobFinished");

            OnPropertyChanged(nameof(NotifyJobFinishedInterface));
        }

        internal static bool AskUserImportBluePrintInterfaces()
        {
            // Shows the import question. Only a Yes result counts as consent, so closing the
            // dialog in any other way cancels.
            return SoftwareSystemsMessages.ImportAutosarBluePrintInterfaceMessage()
                .Submit().Display().DialogResult == Core.DialogResultCode.Yes;
        }

        /// <summary>
        /// With no role, the whole data assignment collection is cleared first. The role filter
        /// that follows then matches nothing, because Equals(null) is false. With a role, matching
        /// assignments are copied by ToList before removal, so the collection is not modified while
        /// it is being enumerated.
        /// </summary>
        private void ClearRoleBasedDataAssignments(string roleName = null)
        {
            if (roleName == null)
            {
                serviceDependency.AssignedDatas.Clear();
            }

            serviceDependency.AssignedDatas.Where(
                x => x.Role.Value != null && x.Role.Value.Equals(roleName))
                .ToList().ForEach(x => { serviceDependency.AssignedDatas.Remove(x); });

            OnPropertyChanged(nameof(PermanentRamBlock));
            OnPropertyChanged(nameof(DefaultValue));
        }

        private void ClearRoleBasedDataTypeAssignments(string roleName = null)
        {
            // Mirrors ClearRoleBasedDataAssignments for data-type assignments. Afterwards it
            // re-notifies TempRamBlock and DefaultValue.
            if (roleName == null)
            {
                serviceDependency.AssignedDataTypes.Clear();
            }

            serviceDependency.AssignedDataTypes.Where(
                x => x.Role.Value != null && x.Role.Value.Equals(roleName))
                .ToList().ForEach(x => { serviceDependency.AssignedDataTypes.Remove(x); });

            OnPropertyChanged(nameof(TempRamBlock));
            OnPropertyChanged(nameof(DefaultValue));
        }

        private void ClearRoleBasedPortAssignments(string roleName)
        {
            // The delete-port question is asked once, before anything changes, and its answer
            // applies to every matching assignment. Referenced ports are deleted only on Yes, and
            // the assignments are removed in either case.
            var deletePort = SoftwareSystemsMessages.DeletePortPrototypeQuestionMessage()
                .Submit().Display().DialogResult == Core.DialogResultCode.Yes;

            if (roleName == null)
            {
                serviceDependency.AssignedPorts.Clear();
            }

            // The matching assignments are copied by ToList first, so later removals do not
            // disturb the enumeration.
            var ra = serviceDependency.AssignedPorts
                .Where(x => x.Role.Value != null && x.Role.Value.Equals(roleName)).ToList();

            if (deletePort)
            {
                foreach (var assignedPort in ra)
                {
                    if (assignedPort.PortPrototypeRef.Value != null)
                    {
                        assignedPort.PortPrototypeRef.Value.Delete();
                    }
                }
            }

            ra.ForEach(x => { serviceDependency.AssignedPorts.Remove(x); });
        }

        internal static string CreatePortInterfaceName(IPortPrototype port)
        {
            if (port == null)
            {
                return string.Empty;
            }
            var name = port.ShortName.Value;
            var iface = port.GetInterface();
            if (iface != null)
            {
                name += ": " + iface.ShortName.Value;
            }

            return name;
        }

        private IRoleBasedDataAssignment CreateRoleBasedDataAssignment(
            string roleName = null)
        {
            // The role is set only when one is given, so an assignment created without a role
            // matches none of the role lookups in this class.
            IRoleBasedDataAssignment ra = serviceDependency.AssignedDatas.AddNew(true);

            if (roleName != null)
            {
                ra.Role.Set(roleName);
            }

            return ra;
        }

        private IRoleBasedDataTypeAssignment CreateRoleBasedDataTypeAssignment(
            string roleName = null)
        {
            // Adds a data-type assignment and, when a role is given, sets it. SelectTempRamBlock
            // is the caller, with "temporaryRamBlock".
            IRoleBasedDataTypeAssignment ra = serviceDependency.AssignedDataTypes.AddNew(false);

            if (roleName != null)
            {
                ra.Role.Set(roleName);
            }

            return ra;
        }

        private IRoleBasedPortAssignment CreateRoleBasedPortAssignment(
            string roleName = null)
        {
            // Adds a port assignment. SelectNvmCsInterface calls it only when no assignment for
            // the role exists yet.
            IRoleBasedPortAssignment ra = serviceDependency.AssignedPorts.AddNew(false);

            if (roleName != null)
            {
                ra.Role.Set(roleName);
            }

            return ra;
        }

        private IRoleBasedPortAssignment CreateOrGetRoleBasedPortAssignment(string roleName)
        {
            // Reuses the first assignment whose role matches exactly, otherwise creates one.
            // Because of this, repeated blueprint adds repoint the same assignment instead of
            // adding a second one, and the previously referenced port stays in the component.
            var port = serviceDependency.AssignedPorts.FirstOrDefault(i => i.Role.Value == roleName);

            if (port != null)
            {
                return port;
            }

            port = serviceDependency.AssignedPorts.AddNew(false);
            port.Role.Set(roleName);

            return port;
        }

        private void DeleteAdminInterface(object obj)
        {
            // Removes the admin assignments (and possibly their ports) and refreshes the admin
            // text so the add and delete predicates flip.
            ClearRoleBasedPortAssignments("NvMAdmin");
            OnPropertyChanged(nameof(AdminInterface));
        }

        private void DeleteInitBlockInterface(object obj)
        {
            ClearRoleBasedPortAssignments("NvMNotifyInitBlock");
            OnPropertyChanged(nameof(NotifyInitBlockInterface));
        }

        private void DeleteJobFinishedInterface(object obj)
        {
            ClearRoleBasedPortAssignments("NvMNotifyJobFinished");
            OnPropertyChanged(nameof(NotifyJobFinishedInterface));
        }

        private void DeleteMirrorInterface(object obj)
        {
            ClearRoleBasedPortAssignments("NvMMirror");
            OnPropertyChanged(nameof(MirrorInterface));
        }

        private bool DeleteNvDataPort(IPortPrototype port)
        {
            // Removes the assignment, drops the port from the shared set and sends a Reset, so the
            // grid reloads its rows from portsList.
            DeleteNvDataPortAssignment(port);
            portsList.Remove(port);
            nvDataPortWrapperGcVm.OnCollectionChanged(null,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            return true;
        }

        private bool DeleteNvDataPorts(IEnumerable<IPortPrototype> ports)
        {
            // The multi-delete path updates the assignments and portsList for each port but sends
            // no Reset event of its own.
            foreach (var port in ports)
            {
                DeleteNvDataPortAssignment(port);
                portsList.Remove(port);
            }
            return true;
        }

        private void DeleteServiceInterface(object obj)
        {
            ClearRoleBasedPortAssignments("NvMService");
            OnPropertyChanged(nameof(ServiceInterface));
        }

        private void DeleteNvDataPortAssignment(IPortPrototype p)
        {
            // Finds the "NvDataPort" assignments that point at the given port, and counts every
            // "NvDataPort" assignment. When that count equals the counter value of 1, meaning a
            // single NvData assignment exists, only its port reference is cleared, so the empty
            // assignment stays for AddNvDataPortAssignment to reuse. With three assignments, for
            // example, the matching one is deleted outright.
            var prts = serviceDependency.AssignedPorts
                .Where(i => i.PortPrototypeRef.Value == p && i.Role.Value == "NvDataPort");

            var linkedPortsNr = serviceDependency.AssignedPorts
                .Count(i => i.Role.Value == "NvDataPort");

            var counter = 1;

            // The matches are copied by ToArray because deleting an assignment changes the
            // collection being filtered.
            foreach (var item in prts.ToArray())
            {
                // can not delete items that are linked from the explorer
                if (linkedPortsNr == counter)
                {
                    // remove reference only
                    item.PortPrototypeRef.Clear();
                }
                else
                {
                    item.Delete();
                }
            }
        }

        private void DeleteTempRamBlock(object obj)
        {
            // Removes every "temporaryRamBlock" data-type assignment and re-notifies the text.
            ClearRoleBasedDataTypeAssignments("temporaryRamBlock");
            OnPropertyChanged(nameof(TempRamBlock));
        }

        /// <summary>
        /// The existence predicates derive their answer from the display strings, so "exists" means
        /// an assignment with a port or element to show, not just an assignment.
        /// </summary>
        private bool ExistAdmin(object obj)
        {
            return !string.IsNullOrEmpty(AdminInterface);
        }

        /// <summary>
        /// True while no admin port is shown, which enables CmdAddAdminInterface.
        /// </summary>
        private bool ExistAdminInterfaceNegation(object obj)
        {
            return string.IsNullOrEmpty(AdminInterface);
        }

        private bool ExistMirrorInterface(object obj)
        {
            return !string.IsNullOrEmpty(MirrorInterface);
        }

        private bool ExistMirrorInterfaceNegation(object obj)
        {
            // The negated forms gate the add commands, so at most one blueprint port per role is
            // created through them.
            return string.IsNullOrEmpty(MirrorInterface);
        }

        private bool ExistNotifyInitBlock(object obj)
        {
            return !string.IsNullOrEmpty(NotifyInitBlockInterface);
        }

        private bool ExistNotifyInitBlockNegation(object obj)
        {
            return string.IsNullOrEmpty(NotifyInitBlockInterface);
        }

        private bool ExistNotifyJobFinished(object obj)
        {
            return !string.IsNullOrEmpty(NotifyJobFinishedInterface);
        }

        private bool ExistNotifyJobFinishedNegation(object obj)
        {
            return string.IsNullOrEmpty(NotifyJobFinishedInterface);
        }

        private bool ExistServiceInterface(object _)
        {
            return !string.IsNullOrEmpty(ServiceInterface);
        }

        private bool ExistServiceInterfaceNegation(object obj)
        {
            return string.IsNullOrEmpty(ServiceInterface);
        }

        private bool ExistTempRamBlockInterface(object obj)
        {
            return !string.IsNullOrEmpty(TempRamBlock);
        }

        private bool ExistsDefaultValue(object obj)
        {
            return !string.IsNullOrEmpty(DefaultValue);
        }

        private bool ExistsRamBlock(object obj)
        {
            return !string.IsNullOrEmpty(PermanentRamBlock);
        }

        private IPortPrototype GetAdminInterfacePort()
        {
            // The admin port is the port of the first "NvMAdmin" assignment, or null.
            return GetRoleBasePortAssignmentPort("NvMAdmin");
        }

        private IEnumerable<IPortPrototype> GetAllNvDataPorts()
        {
            // Skips NvData assignments whose port reference was cleared. The query is lazy, so it
            // reflects the assignments at the time it is enumerated.
            return serviceDependency.AssignedPorts
                .Where(a =>
                    a.Role.Value == "NvDataPort" &&
                    a.PortPrototypeRef.Value != null)
                .Select(i => i.PortPrototypeRef.Value);
        }

        /// <summary>
        /// Get the package from a given path.
        /// </summary>
        /// <param name="packageName">package name path</param>
        /// <param name="root">root element</param>
        /// <returns>The package.</returns>
        internal static IARPackage GetArPackage(string[] packageName, IAutosar root)
        {
            // package name does not exist?
            var arPackage = root.ArPackages.FirstOrDefault(
                pkg => pkg.ShortName.Value == packageName[0]);
            // Index 0 is read unconditionally, so the path must hold at least one name.
            if (arPackage == null)
            {
                return null;
            }

            // Walks the nested packages by short name, taking the first match at each level. For
            // example, {"AUTOSAR_NvM", "ClientServerInterfaces"} finds the top-level AUTOSAR_NvM
            // and then its child package. Any missing level gives null.
            for (var i = 1; i < packageName.Length; ++i)
            {
                arPackage = arPackage.ArPackages.FirstOrDefault(
                    pkg => pkg.ShortName.Value == packageName[i]);
                if (arPackage == null)
                {
                    return null;
                }
            }

            return arPackage;
        }

        private ILocalParameterRef? GetFirstDefaultValuePdp()
        {
            // The first "defaultValue" assignment wins. An assignment without a parameter element
            // gives null, the same as no assignment.
            var ra = serviceDependency.AssignedDatas.FirstOrDefault(i =>
                i.Role.Value == "defaultValue");

            if (ra != null)
            {
                if (ra.UsedParameterElement.Value != null)
                {
                    return ra.UsedParameterElement.Value.LocalParameterRef.Value;
                }
            }

            return null;
        }

        private IIdentifiable? GetFirstPermanentRamBlockVdp()
        {
            // Uses the first "ramBlock" assignment. If it has a data element, that element's local
            // variable is returned even when it is null. Only without a data element does the PIM
            // reference apply.
            var ra = serviceDependency.AssignedDatas.FirstOrDefault(i =>
                i.Role.Value == "ramBlock");

            if (ra != null)
            {
                if (ra.UsedDataElement.Value != null)
                {
                    return ra.UsedDataElement.Value.LocalVariableRef.Value;
                }

                return ra.UsedPimRef.Value;
            }

            return null;
        }

        private IRoleBasedPortAssignment GetFirstRoleBasePortAssignment(string roleName)
        {
            // Returns the first assignment whose non-null role equals roleName, or null when the
            // collection is empty or nothing matches.
            if (serviceDependency.AssignedPorts.Count > 0)
            {
                var field = serviceDependency.AssignedPorts;
                if (field != null)
                {
                    var port = field.Where(
                        x => x.Role.Value != null && x.Role.Value.Equals(roleName))
                        .FirstOrDefault();

                    if (port != null)
                    {
                        return port;
                    }
                }
            }
            return null;
        }

        private IRoleBasedDataTypeAssignment GetFirstRoleBasedDataTypeAssignment(
            string roleName)
        {
            // Same lookup as GetFirstRoleBasePortAssignment, applied to the data-type assignments.
            if (serviceDependency.AssignedDataTypes.Count > 0)
            {
                var field = serviceDependency.AssignedDataTypes;
                if (field != null)
                {
                    var port = field.Where(
                        x => x.Role.Value != null && x.Role.Value.Equals(roleName))
                        .FirstOrDefault();

                    if (port != null)
                    {
                        return port;
                    }
                }
            }
            return null;
        }

        private IImplementationDataType? GetFirstTempRamBlockIdt()
        {
            // Returns null when there are no data-type assignments, when none has the
            // "temporaryRamBlock" role, or when that assignment holds no type.
            if (serviceDependency.AssignedDataTypes.Count > 0)
            {
                var ra = GetFirstRoleBasedDataTypeAssignment("temporaryRamBlock");

                if (ra == null)
                {
                    return null;
                }

                return ra.UsedImplementationDataTypeRef.Value;
            }

            return null;
        }

        internal static IClientServerInterface GetInterfaceFromPackage(string interfaceName,
            string[] packageName, IAutosar root)
        {
            var pkg = GetArPackage(packageName, root);

            if (pkg == null)
            {
                return null;
            }

            // The element with the matching short name is cast with as, so an element of another
            // kind with that name gives null, just like a missing one.
            return pkg.Elements.FirstOrDefault(
                x => x.ShortName.Value == interfaceName) as IClientServerInterface;
        }

        private IPortPrototype GetJobFinishedInterfacePort()
        {
            // Resolves the "NvMNotifyJobFinished" role. ShowPropertiesNotifyJobFinishedInterface
            // uses it.
            return GetRoleBasePortAssignmentPort("NvMNotifyJobFinished");
        }

        private IPortPrototype GetMirrorInterfacePort()
        {
            return GetRoleBasePortAssignmentPort("NvMMirror");
        }

        private IPortPrototype GetNotifyInitBlockInterfacePort()
        {
            return GetRoleBasePortAssignmentPort("NvMNotifyInitBlock");
        }

        private IPortPrototype GetNotifyJobFinishedInterfacePort()
        {
            return GetRoleBasePortAssignmentPort("NvMNotifyJobFinished");
        }

        private IPortPrototype GetRoleBasePortAssignmentPort(string roleNameOfPort)
        {
            // Returns the port of the first assignment for the role, or null when that assignment
            // is missing or holds no port.
            var ra = GetFirstRoleBasePortAssignment(roleNameOfPort);

            if (ra != null)
            {
                IPortPrototype? port = ra.PortPrototypeRef.Value;
                if (port != null)
                {
                    return port;
                }
            }

            return null;
        }

        private IPortPrototype GetServiceInterfacePort()
        {
            return GetRoleBasePortAssignmentPort("NvMService");
        }

        private void SelectAdminInterface(object obj)
        {
            // After the dialog, the mismatch warning is re-notified too, since the chosen port may
            // carry a different service flag.
            SelectNvmCsInterface("NvMAdmin", SelectAdminInterfaceFilter);
            OnPropertyChanged(nameof(MismatchedInterfacesVisible));
            OnPropertyChanged(nameof(AdminInterface));
        }

        private bool SelectAdminInterfaceFilter(IPortPrototype port)
        {
            // Accepts only required ports whose interface is a client-server interface named
            // exactly "NvMAdmin".
            return port is IRPortPrototype && port.GetInterface() is
                IClientServerInterface && port.GetInterface().ShortName.Value == "NvMAdmin";
        }

        private void SelectDefaultValue(object obj)
        {
            // The current parameter of the first "defaultValue" assignment is preselected, and the
            // dialog is rooted at the behaviour with single selection.
            IRoleBasedDataAssignment ra = serviceDependency.AssignedDatas.FirstOrDefault(
                i => i.Role.Value == "defaultValue");

            var preselectedElements = new List<IBaseElement>();
            if (ra != null && ra.UsedParameterElement.Value?.LocalParameterRef.Value != null)
            {
                preselectedElements.Add(ra.UsedParameterElement.Value.LocalParameterRef.Value);
            }

            var dlg = new SelectionDialogConfiguration<IParameterDataPrototype>
            {
                PreSelectedElements = preselectedElements,
                ElementFilter = DefaultValueFilter,
                RootElement = serviceDependency.Owner,
                SelectionMode = SelectionMode.SingleSelection,
                DialogTitle = Resources.SelectDefaultValueTitle
            };

            var rs = ownerView.DialogManager.ShowSelectionDialog(dlg);
            var result = rs.GetSelectedElements().FirstOrDefault() as IParameterDataPrototype;

            // The dialog result converts to a boolean for confirmation. Confirmation with an empty
            // or foreign selection changes nothing. On success the data element and PIM references
            // are cleared so that the assignment holds only the parameter element.
            if (rs && result != null)
            {
                ra ??= CreateRoleBasedDataAssignment("defaultValue");

                ra.UsedDataElement.Clear();
                ra.UsedPimRef.Clear();

                ra.UsedParameterElement.SetNew(true);
                ra.UsedParameterElement.Value.LocalParameterRef.TrySet(result);
            }

            OnPropertyChanged(nameof(DefaultValue));
        }

        private void DeleteDefaultValue(object obj)
        {
            ClearRoleBasedDataAssignments("defaultValue");
            OnPropertyChanged(nameof(DefaultValue));
        }

        private bool DefaultValueFilter(IParameterDataPrototype parameterDataPrototype)
        {
            // Accepts a parameter only when its owner has the same SdId as the dependency's owner
            // and the parameter is one of that behaviour's per-instance or shared parameters.
            return parameterDataPrototype.Owner.SdId ==
                serviceDependency.Owner.SdId && (((ISwcInternalBehavior)parameterDataPrototype.Owner)
                    .PerInstanceParameters.Contains(parameterDataPrototype) ||
                    ((ISwcInternalBehavior)parameterDataPrototype.Owner).SharedParameters.Contains(
                        parameterDataPrototype));
        }

        private IImplementationDataType? SelectImplementationDataType(
            IImplementationDataType? idt)
        {
            // The dialog has no filter or root element. The current type is preselected when one
            // exists.
            var preselectedElements = new List<IBaseElement>();
            if (idt != null)
            {
                preselectedElements.Add(idt);
            }

            var dlg = new SelectionDialogConfiguration<IImplementationDataType>
            {
                PreSelectedElements = preselectedElements
            };

            SelectionDialogResult rs = ownerView.DialogManager
                .ShowSelectionDialog(dlg);

            // On confirmation the first selected element is returned. Cancelling returns null,
            // which callers treat as "keep the current type".
            if (rs)
            {
                idt = rs.GetSelectedElements().First() as IImplementationDataType;

                return idt;
            }

            return null;
        }

        private void SelectMirrorInterface(object _)
        {
            // Same flow as the admin selection, for the "NvMMirror" role.
            SelectNvmCsInterface("NvMMirror", SelectMirrorInterfaceFilter);
            OnPropertyChanged(nameof(MismatchedInterfacesVisible));
            OnPropertyChanged(nameof(MirrorInterface));
        }

        private bool SelectMirrorInterfaceFilter(IPortPrototype port)
        {
            // Accepts provided ports whose client-server interface is named "NvMMirror".
            return port is IPPortPrototype && port.GetInterface() is
                IClientServerInterface && port.GetInterface().ShortName.Value == "NvMMirror";
        }

        private void SelectNotifyInitBlockInterface(object obj)
        {
            // Selects the init-block port, then refreshes the mismatch warning and the text.
            SelectNvmCsInterface("NvMNotifyInitBlock", SelectNotifyInitBlockInterfaceFilter);
            OnPropertyChanged(nameof(MismatchedInterfacesVisible));
            OnPropertyChanged(nameof(NotifyInitBlockInterface));
        }

        private bool SelectNotifyInitBlockInterfaceFilter(IPortPrototype port)
        {
            // Accepts provided ports whose client-server interface is named "NvMNotifyInitBlock".
            return port is IPPortPrototype && port.GetInterface() is
                IClientServerInterface && port.GetInterface().ShortName.Value == "NvMNotifyInitBlock";
        }

        private void SelectNotifyJobFinishedInterface(object obj)
        {
            // Selects the job-finished port, then refreshes the mismatch warning and the text.
            SelectNvmCsInterface("NvMNotifyJobFinished", SelectNotifyJobFinishedInterfaceFilter);
            OnPropertyChanged(nameof(MismatchedInterfacesVisible));
            OnPropertyChanged(nameof(NotifyJobFinishedInterface));
        }

        private bool SelectNotifyJobFinishedInterfaceFilter(IPortPrototype port)
        {
            // Accepts provided ports whose client-server interface is named
            // "NvMNotifyJobFinished".
            return port is IPPortPrototype && port.GetInterface() is
                IClientServerInterface && port.GetInterface().ShortName.Value == "NvMNotifyJobFinished";
        }

        private IPortPrototype? SelectNvDataPort()
        {
            // Multi-selection over the filtered ports, with every current NvData port preselected.
            // The confirmed selection replaces the whole set, so deselected ports lose their
            // assignments.
            var dlg = new SelectionDialogConfiguration<IPortPrototype>
            {
                PreSelectedElements = GetAllNvDataPorts(),
                ElementFilter = SelectionFilterNvDataPort,
                SelectionMode = SelectionMode.MultiSelection
            };

            var rs = ownerView.DialogManager.ShowSelectionDialog(dlg);

            // empty selection is valid - no port is selected
            if (rs)
            {
                // updata portsList
                RefreshNvDataPorts(rs.GetSelectedElements());
                // This method always returns null. The grid is updated here through portsList and
                // the notifications instead.
                OnPropertyChanged(nameof(NvDataPortWrapperGcVm));
                OnPropertyChanged(nameof(MismatchedInterfacesVisible));
            }

            return null;
        }

        /// <summary>
        /// Refresh NvDataPorts with gui container
        /// </summary>
        /// <param name="ports">Source collection for the refresh</param>
        private void RefreshNvDataPorts(IEnumerable<IBaseElement> ports)
        {
            // Changes are batched between BeginDataUpdate and EndDataUpdate. Ports missing from
            // the input are unlinked and removed first, then every input port is added. The set
            // ignores duplicates, and the assignment helper skips existing links. For example, a
            // set {A, B} with input {B, C} ends as {B, C}, with C newly assigned. Every input
            // element is cast to IPortPrototype.
            NvDataPortWrapperGcVm.BeginDataUpdate();

            // remove links
            foreach (var item in portsList.Where(i => !ports.Contains(i)).ToArray())
            {
                DeleteNvDataPortAssignment(item);
                portsList.Remove(item);
            }

            // add new items
            foreach (var port in ports)
            {
                portsList.Add(((IPortPrototype)port));
                AddNvDataPortAssignment((IPortPrototype)port);
            }

            NvDataPortWrapperGcVm.EndDataUpdate();
        }

        private void AddNvDataPortAssignment(IPortPrototype portPrototype)
        {
            // A port that already has an "NvDataPort" assignment is left alone, so repeated
            // refreshes create no duplicates.
            if (serviceDependency.AssignedPorts.Any(i =>
                i.PortPrototypeRef.Value == portPrototype &&
                i.Role.Value == "NvDataPort"))
            {
                return;
            }

            // An "NvDataPort" assignment whose reference was cleared is reused before a new one is
            // added.
            var emptyList = serviceDependency.AssignedPorts.FirstOrDefault(i =>
                i.PortPrototypeRef.Value == null &&
                i.Role.Value == "NvDataPort");

            if (emptyList == null)
            {
                emptyList = serviceDependency.AssignedPorts.AddNew(true);
                emptyList.Role.Set("NvDataPort");
            }

            emptyList.PortPrototypeRef.Set(portPrototype);
        }

        private bool SelectionFilterNvDataPort(IPortPrototype port)
        {
            // Only ports of the component that owns the behaviour qualify, and only when typed by
            // an NvData or sender-receiver interface.
            if (port == null
                || port.Owner.SdId != serviceDependency.Owner.Owner.SdId)
            {
                return false;
            }

            return port.GetInterface() is INvDataInterface
                || port.GetInterface() is ISenderReceiverInterface;
        }

        private void SelectNvmCsInterface(string roleBasePortAssignmentName,
            Predicate<IPortPrototype> filter)
        {
            // Preselects the current port of the role. The dialog is rooted at the component and
            // titled with the role name.
            var preselectedElements = new List<IBaseElement>();

            IRoleBasedPortAssignment ra = GetFirstRoleBasePortAssignment(
                roleBasePortAssignmentName);

            if (ra != null && ra.PortPrototypeRef.Value != null)
            {
                preselectedElements.Add(ra.PortPrototypeRef.Value);
            }

            var dlg = new SelectionDialogConfiguration<IPortPrototype>
            {
                PreSelectedElements = preselectedElements,
                ElementFilter = filter,
                RootElement = serviceDependency.Owner.Owner,
                DialogTitle = string.Format(Resources.SelectManagementInterfaceTitle,
                    roleBasePortAssignmentName)
            };

            SelectionDialogResult rs = ownerView.DialogManager.ShowSelectionDialog(dlg);

            // On confirmation, an assignment for the role is created if needed and pointed at the
            // first selected port. A selection that is not a port sets a null reference.
            if (rs)
            {
                if (ra == null)
                {
                    ra = CreateRoleBasedPortAssignment(roleBasePortAssignmentName);
                }

                var result = rs.GetSelectedElements().First() as IPortPrototype;

                ra.PortPrototypeRef.Set(result);
            }
        }

        private void SelectPermanentRamBlock(object obj)
        {
            // The preselection is the local variable of the data element, falling back to the PIM
            // reference when that variable is null.
            var ra = serviceDependency.AssignedDatas.FirstOrDefault(i =>
                i.Role.Value == "ramBlock");

            IIdentifiable? selected = null;

            if (ra != null)
            {
                if (ra.UsedDataElement.Value != null)
                {
                    selected = ra.UsedDataElement.Value.LocalVariableRef.Value;
                }

                selected ??= ra.UsedPimRef.Value;
            }

            SelectPermanentRamBlock(ra, selected);
            OnPropertyChanged(nameof(PermanentRamBlock));
        }

        private void SelectPermanentRamBlock(IRoleBasedDataAssignment assignedData, IIdentifiable selected)
        {
            // On confirmation, a "ramBlock" assignment is created if missing. A variable data
            // prototype goes into the data element and clears the other references. Any other
            // selection is stored as the PIM reference, and that reference is null when the
            // selection is not a per-instance memory.
            var viewModel = new RamBlockSelectionDialog((ISwcInternalBehavior)serviceDependency.Owner, selected);
            if (ownerView.DialogManager.ShowSelectionDialog(viewModel))
            {
                if (assignedData == null)
                {
                    assignedData = serviceDependency.AssignedDatas.AddNew(true);
                    assignedData.Role.Set("ramBlock");
                }

                // check if a variable data prototype is selected.
                if (viewModel.FilteredTreeViewModel.GetSelectedElement<IIdentifiable>()
                    is IVariableDataPrototype vdp)
                {
                    assignedData.UsedDataElement.SetNew(false).LocalVariableRef.Set(vdp);
                    assignedData.UsedParameterElement.Clear();
                    assignedData.UsedPimRef.Clear();
                }
                else
                {
                    // try to select it as a PIM prototype instead.
                    assignedData.UsedDataElement.Clear();
                    assignedData.UsedParameterElement.Clear();
                    assignedData.UsedPimRef.Set(
                        viewModel.FilteredTreeViewModel
                            .GetSelectedElement<IPerInstanceMemory>());
                }
            }
        }

        private void DeletePermanentRamBlock(object obj)
        {
            // The assignment itself is kept and only its PIM and data element references are
            // cleared, so PermanentRamBlock becomes empty text.
            var ra = serviceDependency.AssignedDatas.FirstOrDefault(i =>
                i.Role.Value == "ramBlock");

            if (ra != null)
            {
                ra.UsedPimRef.Clear();
                ra.UsedDataElement.Clear();
            }

            OnPropertyChanged(nameof(PermanentRamBlock));
        }

        private void SelectServiceInterface(object obj)
        {
            // Selects the service port, then refreshes the mismatch warning and the text.
            SelectNvmCsInterface("NvMService", SelectServiceInterfaceFilter);
            OnPropertyChanged(nameof(MismatchedInterfacesVisible));
            OnPropertyChanged(nameof(ServiceInterface));
        }

        private bool SelectServiceInterfaceFilter(IPortPrototype port)
        {
            // Accepts required ports whose client-server interface is named "NvMService".
            return port is IRPortPrototype && port.GetInterface() is
                IClientServerInterface && port.GetInterface().ShortName.Value == "NvMService";
        }

        private void SelectTempRamBlock(object obj)
        {
            // Cancelling leaves the current type in place. A confirmed choice removes all
            // "temporaryRamBlock" assignments and creates exactly one, so at most one remains.
            IImplementationDataType idt = GetFirstTempRamBlockIdt();
            IImplementationDataType selected = SelectImplementationDataType(idt);

            if (selected != null)
            {
                ClearRoleBasedDataTypeAssignments("temporaryRamBlock");
                IRoleBasedDataTypeAssignment ra = CreateRoleBasedDataTypeAssignment(
                    "temporaryRamBlock");
                ra.UsedImplementationDataTypeRef.TrySet(selected);
            }

            OnPropertyChanged(nameof(TempRamBlock));
        }

        private void ShowPropertiesAdminInterface(object obj)
        {
            // The dialog opens only for an existing port. The text is re-notified afterwards
            // because the dialog may have renamed the port or changed its interface.
            IPortPrototype port = GetAdminInterfacePort();
            if (port != null)
            {
                ownerView.DialogManager.ShowDialog(port, ownerView);
            }

            OnPropertyChanged(nameof(AdminInterface));
        }

        private void ShowPropertiesDefaultValue(object obj)
        {
            // Opens the parameter's dialog, then re-notifies the default value text.
            ILocalParameterRef ldp = GetFirstDefaultValuePdp();
            if (ldp != null)
            {
                ownerView.DialogManager.ShowDialog(ldp, ownerView);
            }

            OnPropertyChanged(nameof(DefaultValue));
        }

        private void ShowPropertiesInitBlockInterface(object obj)
        {
            // Opens the init-block port's dialog if one is assigned, then re-notifies its text.
            IPortPrototype port = GetNotifyInitBlockInterfacePort();
            if (port != null)
            {
                ownerView.DialogManager.ShowDialog(port, ownerView);
            }

            OnPropertyChanged(nameof(NotifyInitBlockInterface));
        }

        private void ShowPropertiesMirrorInterface(object obj)
        {
            // Opens the mirror port's dialog if one is assigned, then re-notifies its text.
            IPortPrototype port = GetMirrorInterfacePort();
            if (port != null)
            {
                ownerView.DialogManager.ShowDialog(port, ownerView);
            }

            OnPropertyChanged(nameof(MirrorInterface));
        }

        private void ShowPropertiesNotifyJobFinishedInterface(object obj)
        {
            // Opens the job-finished port's dialog if one is assigned, then re-notifies its text.
            IPortPrototype port = GetJobFinishedInterfacePort();
            if (port != null)
            {
                ownerView.DialogManager.ShowDialog(port, ownerView);
            }

            OnPropertyChanged(nameof(NotifyJobFinishedInterface));
        }

        private void ShowPropertiesPermanentRamBlock(object obj)
        {
            // Opens the variable or PIM behind the "ramBlock" assignment, then re-notifies its
            // text.
            IIdentifiable vdp = GetFirstPermanentRamBlockVdp();
            if (vdp != null)
            {
                ownerView.DialogManager.ShowDialog(vdp, ownerView);
            }

            OnPropertyChanged(nameof(PermanentRamBlock));
        }

        private void ShowPropertiesServiceInterface(object obj)
        {
            // Opens the service port's dialog if one is assigned, then re-notifies its text.
            IPortPrototype port = GetServiceInterfacePort();
            if (port != null)
            {
                ownerView.DialogManager.ShowDialog(port, ownerView);
            }

            OnPropertyChanged(nameof(ServiceInterface));
        }

        private void ShowPropertiesTempRamBlockInterface(object obj)
        {
            // Opens the temporary RAM block type's dialog if one is assigned, then re-notifies its
            // text.
            IImplementationDataType idt = GetFirstTempRamBlockIdt();
            if (idt != null)
            {
                ownerView.DialogManager.ShowDialog(idt, ownerView);
            }

            OnPropertyChanged(nameof(TempRamBlock));
        }

        private void ClearServiceFlags(object obj)
        {
            /*
             * Mirror Interface
             * Permanent Ram Block
             * Temporary Ram Block
             * Delete All Ports With Wrong Interface Marker
             */

            if (IsConfigTypeMirrorIf || IsConfigTypePermanentRam || IsConfigTypeTemporaryRam)
            {
                // The assignments are copied by ToArray because deleting one removes it from the
                // collection. Only the assignment is deleted, and the port stays in the component.
                foreach (var assignedPort in serviceDependency.AssignedPorts.ToArray())
                {
                    if (assignedPort.PortPrototypeRef.Value?.GetInterface()?.IsService?.Value?.CalculatedValue() == false)
                    {
                        assignedPort.Delete();
                    }
                }
            }

            /*
             * User Provided Notify SWC
             */
            if (IsConfigTypeProvidedSwc)
            {
                foreach (var assignedPort in serviceDependency.AssignedPorts.ToArray())
                {
                    // For ProvidedSWC the test is inverted: assignments whose port interface has a
                    // service flag of true are removed.
                    if (assignedPort.PortPrototypeRef.Value?.GetInterface()?.IsService?.Value?.CalculatedValue() == true)
                    {
                        assignedPort.Delete();
                    }
                }
            }

            OnPropertyChanged(string.Empty);
        }

        private void ClearServiceFlagsAndPorts(object obj)
        {
            /*
             * Mirror Interface
             * Permanent Ram Block
             * Temporary Ram Block
             * Delete All Ports With Wrong Interface Marker
             */

            if (IsConfigTypeMirrorIf || IsConfigTypePermanentRam || IsConfigTypeTemporaryRam)
            {
                // Same selection rule as ClearServiceFlags, over a ToArray copy for the same
                // reason.
                foreach (var assignedPort in serviceDependency.AssignedPorts.ToArray())
                {
                    if (assignedPort.PortPrototypeRef.Value?.GetInterface()?.IsService?.Value?.CalculatedValue() == false)
                    {
                        // A port already marked deleted is skipped, and the assignment is deleted
                        // either way.
                        if(!assignedPort.PortPrototypeRef.Value.IsDeleted)
                        {
                            assignedPort.PortPrototypeRef.Value.Delete();
                        }

                        assignedPort.Delete();
                    }
                }
            }

            /*
             * User Provided Notify SWC
             */
            if (IsConfigTypeProvidedSwc)
            {
                foreach (var assignedPort in serviceDependency.AssignedPorts.ToArray())
                {
                    // ProvidedSWC variant: ports whose interface has a service flag of true are
                    // deleted along with their assignments.
                    if (assignedPort.PortPrototypeRef.Value?.GetInterface()?.IsService?.Value?.CalculatedValue() == true)
                    {
                        if(!assignedPort.PortPrototypeRef.Value.IsDeleted)
                        {
                            assignedPort.PortPrototypeRef.Value.Delete();
                        }
                        
                        assignedPort.Delete();
                    }
                }
            }

            OnPropertyChanged(string.Empty);
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Backing fields for the lazily created commands. Each one is filled by its property
        /// getter and then also tracked in commandList.
        /// </summary>
        private RelayCommand cmdAddAdminInterface;
        private RelayCommand cmdAddMirrorInterface;
        private RelayCommand cmdAddNotifyInitBlockInterface;
        private RelayCommand cmdAddNotifyJobFinished;
        private RelayCommand cmdAddServiceInterface;
        private RelayCommand cmdDeleteAdmin;
        private RelayCommand cmdDeleteDefaultValue;
        private RelayCommand cmdDeleteMirrorInterface;
        private RelayCommand cmdDeleteNotifyInitBlock;
        private RelayCommand cmdDeleteNotifyJobFinished;
        private RelayCommand cmdDeleteRamBlock;
        private RelayCommand cmdDeleteServiceInterface;
        private RelayCommand cmdDeleteTempRamBlock;
        private RelayCommand cmdLibraryAdmin;
        private RelayCommand cmdLibraryDefaultValue;
        private RelayCommand cmdLibraryMirrorInterface;
        private RelayCommand cmdLibraryNotifyInitBlock;
        private RelayCommand cmdLibraryNotifyJobFinished;
        private RelayCommand cmdLibraryRamBlock;
        private RelayCommand cmdLibraryServiceInterface;
        private RelayCommand cmdLibraryTempRamBlock;
        private RelayCommand cmdPropertiesAdminInterface;
        private RelayCommand cmdPropertiesCmdPermanetRamBlock;
        private RelayCommand cmdPropertiesDefaultValue;
        private RelayCommand cmdPropertiesMirrorInterface;
        private RelayCommand cmdPropertiesNotifyInitBlockInterface;
        private RelayCommand cmdPropertiesNotifyJobFinishedInterface;
        private RelayCommand cmdPropertiesServiceInterface;
        private RelayCommand cmdPropertiesTempRamBlock;
        private RelayCommand cmdClearServiceFlags;
        private RelayCommand cmdClearServiceFlagsAndPorts;
        private RelayCommand repairStructureCommand;

        /// <summary>
        /// Every command created so far, kept for Dispose. The finalizer checks it before
        /// disposing.
        /// </summary>
        private List<RelayCommand> commandList;
        /// <summary>
        /// The cached use case, set by CheckConfigType and the IsConfigType setters. Undefined
        /// shows the configuration-type warning.
        /// </summary>
        private NvRamUseCaseEnum currentConfigType;
        private GridCollectionViewModel<IPortPrototype, NvDataPortWrapper>
            nvDataPortWrapperGcVm;
        /// <summary>
        /// Holds each NvData port once and is shared with the grid view model, which reads its rows
        /// from this set.
        /// </summary>
        private readonly HashSet<IPortPrototype> portsList = new();
        private readonly IPropertyViewModel ownerView;
        /// <summary>
        /// Fixed at false. While set, DefaultValue and TempRamBlock would report empty text.
        /// </summary>
        private readonly bool returnEmptyString = false;
        private readonly ISwcServiceDependency serviceDependency;
        private bool showConfigurationTypeWarningMessage;
        /// <summary>
        /// Filled by CheckConfigType through GetNvRamUseCase and cleared by RepairStructure. Null
        /// or empty hides the repair message.
        /// </summary>
        private string? repairMessageText = null;
        #endregion
    }
}
