/*
 * Backs the dialog for a mode switch RTE event by exposing its activation kind, its exited and
 * entered mode references as text, and a select, delete and properties command for each side.
 * Which side can be edited follows from activation: exit commands need EXIT or ENTRYEXIT, entry
 * commands need ENTRY or ENTRYEXIT. Each edit raises a change notice for the matching text so the
 * view re-reads it from the element. Commands are built lazily on first read and disposed in
 * BeforeClosingDialog. Deleting under ENTRYEXIT empties the reference in place, while other kinds
 * remove it from ModeIrefs.
 */
using System;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using RModeInAtomicSwcInstanceRefSubtypes = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeInAtomicSwcInstanceRefSubtypes;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    public partial class SwcModeSwitchEventView : BaseView
    {
        public SwcModeSwitchEventView()
        {
            // Builds the controls declared in the matching XAML; without this call the view has no
            // content.
            this.InitializeComponent();
        }
    }

    [EntityType(typeof(ISwcModeSwitchEvent))]
    [License(torneTec.SystemDesk.Components.LicenseType.BasicPlatformBase)]
    public class SwcModeSwitchEventViewModel : BaseRteEventViewModel<ISwcModeSwitchEvent, SwcModeSwitchEventView>
    {
        #region Fields

        /// <summary>
        /// Backing fields for the commands; each stays null until its property is first read, which
        /// is why BeforeClosingDialog checks for null before disposing.
        /// </summary>
        private RelayCommand selectExitedModeCommand;
        private RelayCommand deleteExitedModeCommand;
        private RelayCommand propertiesExitedModeCommand;
        private RelayCommand selectEnteredModeCommand;
        private RelayCommand deleteEnteredModeCommand;
        private RelayCommand propertiesEnteredModeCommand;

        #endregion

        #region Constructors

        public SwcModeSwitchEventViewModel()
        {
            // These values are set in the constructor, so they are in place before any dialog hook
            // such as BeforeOpeningDialog can run.
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2040;

            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
            DialogMinHeight = 450;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Enum.GetNames yields one name per enum member, and the Activation setter parses these
        /// same names back, so any entry picked from this list round-trips.
        /// </summary>
        public string[] ActivationKinds
        {
            get
            {
                return Enum.GetNames(typeof(ModeActivationKindEnum));
            }
        }

        /// <summary>
        /// The getter returns the enum name of the stored value. The setter ignores any string that
        /// Enum.TryParse rejects, with no change and no notice; on success it notifies ExitedMode
        /// and EnteredMode rather than Activation, so both reference texts are re-read after the
        /// kind changes.
        /// </summary>
        public string Activation
        {
            get
            {
                return this.Element.Activation.Value.ToString();
            }

            set
            {
                if (Enum.TryParse(value, out ModeActivationKindEnum activation))
                {
                    SwcModeSwitchEventExtension.TrySetActivation(this.Element, activation);
                    this.OnPropertyChanged(() => this.ExitedMode);
                    this.OnPropertyChanged(() => this.EnteredMode);
                }
            }
        }

        /// <summary>
        /// Gives an empty string instead of null when the event has no exited reference, so the
        /// bound text shows blank.
        /// </summary>
        public string ExitedMode
        {
            get
            {
                var reqModeIref = SwcModeSwitchEventExtension.GetExitedModeIref(this.Element);
                if (reqModeIref != null)
                {
                    return reqModeIref.GetReadableString();
                }

                return string.Empty;
            }
        }

        public string EnteredMode
        {
            get
            {
                var reqModeIref = SwcModeSwitchEventExtension.GetEnteredModeIref(this.Element);
                if (reqModeIref != null)
                {
                    return reqModeIref.GetReadableString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The null-coalescing assignment creates the command once and then returns the same
        /// instance; CanSelectExitedMode decides whether it is enabled.
        /// </summary>
        public ICommand SelectExitedModeCommand
        {
            get
            {
                return this.selectExitedModeCommand ?? (this.selectExitedModeCommand = new RelayCommand(this.SelectExitedMode, this.CanSelectExitedMode));
            }
        }

        public ICommand DeleteExitedModeCommand
        {
            get
            {
                return this.deleteExitedModeCommand ?? (this.deleteExitedModeCommand = new RelayCommand(this.DeleteExitedMode, this.CanDeleteExitedMode));
            }
        }

        /// <summary>
        /// Uses CanDeleteExitedMode as its enable check, so it is enabled exactly when an exited
        /// reference exists and is not fully cleared.
        /// </summary>
        public ICommand PropertiesExitedModeCommand
        {
            get
            {
                return this.propertiesExitedModeCommand ?? (this.propertiesExitedModeCommand = new RelayCommand(this.PropertiesExitedMode, this.CanDeleteExitedMode));
            }
        }

        public ICommand SelectEnteredModeCommand
        {
            get
            {
                return this.selectEnteredModeCommand ?? (this.selectEnteredModeCommand = new RelayCommand(this.SelectEnteredMode, this.CanSelectEnteredMode));
            }
        }

        public ICommand DeleteEnteredModeCommand
        {
            get
            {
                return this.deleteEnteredModeCommand ?? (this.deleteEnteredModeCommand = new RelayCommand(this.DeleteEnteredMode, this.CanDeleteEnteredMode));
            }
        }

        public ICommand PropertiesEnteredModeCommand
        {
            get
            {
                return this.propertiesEnteredModeCommand ?? (this.propertiesEnteredModeCommand = new RelayCommand(this.PropertiesEnteredMode, this.CanDeleteEnteredMode));
            }
        }

        #endregion

        #region Public methods

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Disposes each command that was created; the null checks skip those whose property was
        /// never read. The base hook runs last.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            if (this.selectEnteredModeCommand != null)
            {
                this.selectEnteredModeCommand.Dispose();
            }

            if (this.selectExitedModeCommand != null)
            {
                this.selectExitedModeCommand.Dispose();
            }

            if (this.propertiesEnteredModeCommand != null)
            {
                this.propertiesEnteredModeCommand.Dispose();
            }

            if (this.deleteEnteredModeCommand != null)
            {
                this.deleteEnteredModeCommand.Dispose();
            }

            if (this.deleteExitedModeCommand != null)
            {
                this.deleteExitedModeCommand.Dispose();
            }

            if (this.propertiesExitedModeCommand != null)
            {
                this.propertiesExitedModeCommand.Dispose();
            }

            base.BeforeClosingDialog();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// True only for EXIT and ENTRYEXIT; with ENTRY the select button for the exited mode stays
        /// disabled.
        /// </summary>
        private bool CanSelectExitedMode(object obj)
        {
            return this.Element.Activation.Value == ModeActivationKindEnum.EXIT || this.Element.Activation.Value == ModeActivationKindEnum.ENTRYEXIT;
        }

        /// <summary>
        /// Reads the current port and mode of the exited reference, hands them with the event to
        /// the selection dialog, and applies each selected port and mode pair through
        /// TrySetExitedModeIref in selection order.
        /// </summary>
        private void SelectExitedMode(object obj)
        {
            IRModeInAtomicSwcInstanceRef exitedModeIref = SwcModeSwitchEventExtension.GetExitedModeIref(this.Element);
            // The null-conditional makes both the port and the mode null when the event has no
            // exited reference yet.
            RModeInAtomicSwcInstanceRefSubtypes.IContextPortRef currentPort = exitedModeIref?.ContextPortRef.Value;
            IModeDeclaration currentMode = exitedModeIref?.TargetModeDeclarationRef.Value;

            var dialog = new ModeIrefSelectionDialog(this.Element, ModeIrefSelectionDialog.ModeIrefType.ModeIrefs, currentPort, currentMode);
            // The event's owner is the root element of the selection; selections are applied only
            // when ShowSelectionDialog returns true.
            if (this.DialogManager.ShowSelectionDialog(dialog, new SelectionDialogConfiguration { RootElement = this.Element.Owner }))
            {
                foreach (var modeIref in dialog.SelectedModeIrefs)
                {
                    SwcModeSwitchEventExtension.TrySetExitedModeIref(this.Element, modeIref.RPortPrototype, modeIref.ModeDeclaration);
                }
            }

            // Raised whether the dialog was confirmed or cancelled, so the text is re-read in both
            // cases.
            this.OnPropertyChanged(() => this.ExitedMode);
        }

        /// <summary>
        /// False when there is no exited reference or when all three of its refs are already null.
        /// </summary>
        private bool CanDeleteExitedMode(object obj)
        {
            IRModeInAtomicSwcInstanceRef exitedModeIref = SwcModeSwitchEventExtension.GetExitedModeIref(this.Element);
            return this.CanDeleteModeIref(exitedModeIref);
        }

        /// <summary>
        /// Notifies only when a reference existed; with none, nothing happens.
        /// </summary>
        private void DeleteExitedMode(object obj)
        {
            IRModeInAtomicSwcInstanceRef exitedModeIref = SwcModeSwitchEventExtension.GetExitedModeIref(this.Element);
            if (exitedModeIref != null)
            {
                this.DeleteOrClearModeIref(exitedModeIref);
                this.OnPropertyChanged(() => this.ExitedMode);
            }
        }

        /// <summary>
        /// Does nothing without a DialogManager or in read-only mode; otherwise it opens the
        /// properties dialog for the current exited reference, fetching it again for the call.
        /// </summary>
        private void PropertiesExitedMode(object obj)
        {
            if (this.DialogManager != null && !this.IsReadOnly)
            {
                IRModeInAtomicSwcInstanceRef exitedModeIref = SwcModeSwitchEventExtension.GetExitedModeIref(this.Element);
                if (exitedModeIref != null)
                {
                    this.DialogManager.ShowDialog(SwcModeSwitchEventExtension.GetExitedModeIref(this.Element), this, null);
                }
            }
        }

        /// <summary>
        /// True only for ENTRY and ENTRYEXIT, mirroring CanSelectExitedMode for the other side.
        /// </summary>
        private bool CanSelectEnteredMode(object obj)
        {
            return this.Element.Activation.Value == ModeActivationKindEnum.ENTRY || this.Element.Activation.Value == ModeActivationKindEnum.ENTRYEXIT;
        }

        /// <summary>
        /// Same flow as SelectExitedMode but reads and writes the entered reference through the
        /// entered-side extension methods.
        /// </summary>
        private void SelectEnteredMode(object obj)
        {
            IRModeInAtomicSwcInstanceRef enteredModeIref = SwcModeSwitchEventExtension.GetEnteredModeIref(this.Element);
            RModeInAtomicSwcInstanceRefSubtypes.IContextPortRef currentPort = enteredModeIref?.ContextPortRef.Value;
            IModeDeclaration currentMode = enteredModeIref?.TargetModeDeclarationRef.Value;

            var dialog = new ModeIrefSelectionDialog(this.Element, ModeIrefSelectionDialog.ModeIrefType.ModeIrefs, currentPort, currentMode);
            if (this.DialogManager.ShowSelectionDialog(dialog, new SelectionDialogConfiguration { RootElement = this.Element.Owner }))
            {
                foreach (var modeIref in dialog.SelectedModeIrefs)
                {
                    SwcModeSwitchEventExtension.TrySetEnteredModeIref(this.Element, modeIref.RPortPrototype, modeIref.ModeDeclaration);
                }
            }

            this.OnPropertyChanged(() => this.EnteredMode);
        }

        /// <summary>
        /// False when there is no entered reference or all three of its refs are null.
        /// </summary>
        private bool CanDeleteEnteredMode(object obj)
        {
            IRModeInAtomicSwcInstanceRef enteredModeIref = SwcModeSwitchEventExtension.GetEnteredModeIref(this.Element);
            return this.CanDeleteModeIref(enteredModeIref);
        }

        /// <summary>
        /// Notifies only when an entered reference existed.
        /// </summary>
        private void DeleteEnteredMode(object obj)
        {
            IRModeInAtomicSwcInstanceRef enteredModeIref = SwcModeSwitchEventExtension.GetEnteredModeIref(this.Element);
            if (enteredModeIref != null)
            {
                this.DeleteOrClearModeIref(enteredModeIref);
                this.OnPropertyChanged(() => this.EnteredMode);
            }
        }

        /// <summary>
        /// Same guards as PropertiesExitedMode, applied to the entered reference.
        /// </summary>
        private void PropertiesEnteredMode(object obj)
        {
            if (this.DialogManager != null && !this.IsReadOnly)
            {
                IRModeInAtomicSwcInstanceRef enteredModeIref = SwcModeSwitchEventExtension.GetEnteredModeIref(this.Element);
                if (enteredModeIref != null)
                {
                    this.DialogManager.ShowDialog(SwcModeSwitchEventExtension.GetEnteredModeIref(this.Element), this, null);
                }
            }
        }

        /// <summary>
        /// Under ENTRYEXIT the reference object stays in place and its target mode, context port
        /// and context group refs are cleared. IsModeIrefCleared then reports it as cleared, so the
        /// matching delete command becomes disabled. For ENTRY or EXIT the reference is removed
        /// from ModeIrefs, so the Get call afterwards finds none.
        /// </summary>
        private void DeleteOrClearModeIref(IRModeInAtomicSwcInstanceRef modeIref)
        {
            if (this.Element.Activation.Value == ModeActivationKindEnum.ENTRYEXIT)
            {
                modeIref.TargetModeDeclarationRef.TryClear();
                modeIref.ContextPortRef.TryClear();
                modeIref.ContextModeDeclarationGroupPrototypeRef.TryClear();
            }
            else
            {
                this.Element.ModeIrefs.TryRemove(modeIref);
            }
        }

        /// <summary>
        /// A delete is possible only for an existing reference with at least one of its three refs
        /// still set.
        /// </summary>
        private bool CanDeleteModeIref(IRModeInAtomicSwcInstanceRef modeIref)
        {
            return modeIref != null && !this.IsModeIrefCleared(modeIref);
        }

        /// <summary>
        /// All three refs must be null; one set ref, such as the port alone, counts as not cleared.
        /// </summary>
        private bool IsModeIrefCleared(IRModeInAtomicSwcInstanceRef modeIref)
        {
            return modeIref.TargetModeDeclarationRef.Value == null && modeIref.ContextPortRef.Value == null && modeIref.ContextModeDeclarationGroupPrototypeRef.Value == null;
        }

        #endregion

        /// <summary>
        /// Overrides the base hook with an empty body, so runnable property changes trigger no
        /// refresh in this view model.
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged()
        {
            return;
        }
    }
}
