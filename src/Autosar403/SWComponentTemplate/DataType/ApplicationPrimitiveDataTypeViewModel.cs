/*
 * Backs the editing dialog of an AUTOSAR application primitive data type. Each bound property
 * reads from the wrapped Element or writes through to it, and category-dependent Visibility
 * properties show only the fields that fit the selected category. The base class drives the
 * lifecycle: BeforeOpeningDialog builds the min/max and SwDataDefProps child view models and the
 * remapper. DialogOpened, tab changes and category changes rerun a placeholder refresh and then
 * raise a change for all properties, and BeforeClosingDialog disposes the commands and children
 * before the base clean-up. The invalid value is edited either as an internal numerical or a
 * physical application specification, tracked by _internalInvalidValue, and a TEXTTABLE scaling
 * switches the limits view to internal values.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.FormulaLanguage;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    /// <summary>
    /// ViewModel for the primitive data type dialog
    /// </summary>
    [EntityType(typeof(IApplicationPrimitiveDataType))]
    [License(torneTec.SystemDesk.Components.LicenseType.SystemDesk_Standard)]
    public class ApplicationPrimitiveDataTypeViewModel : NamedEntityPropertyViewModel<IApplicationPrimitiveDataType, ApplicationPrimitiveDataTypeView>, IConsistentAdtRemapViewModel
    {
        /// <summary>
        /// Command fields are created lazily by their ICommand getters, so any of them may still be
        /// null when BeforeClosingDialog runs; that is why each one is disposed only after a null
        /// check.
        /// </summary>
        private RelayCommand selectUnitCommand;
        private RelayCommand clearUnitCommand;
        private RelayCommand selectSharedXInputAxisCommand;
        private RelayCommand clearSharedXInputAxisCommand;
        private RelayCommand propertiesSharedXInputAxisCommand;
        private RelayCommand selectSharedYInputAxisCommand;
        private RelayCommand clearSharedYInputAxisCommand;
        private RelayCommand propertiesSharedYInputAxisCommand;
        private RelayCommand selectRecordLayoutCommand;
        private RelayCommand clearRecordLayoutCommand;
        private RelayCommand propertiesRecordLayoutCommand;
        private RelayCommand selectInputVariableTypeCommand;
        private RelayCommand clearInputVariableTypeCommand;
        private RelayCommand propertiesInputVariableTypeCommand;
        private RelayCommand selectValueAxisDataTypeCommand;
        private RelayCommand clearValueAxisDataTypeCommand;
        private RelayCommand propertiesValueAxisDataTypeCommand;
        /// <summary>
        /// Built in BeforeOpeningDialog and set to null in BeforeClosingDialog. SelectedCategory,
        /// ClearScaling and HandleCompuMethodCategorySwitch use it without a null check, so they
        /// must run while the dialog is open.
        /// </summary>
        private MinMaxControlViewModel minMaxViewModel;
        /// <summary>
        /// While one of these three flags is true, the matching getter (SharedXInputAxis,
        /// SharedYInputAxis or NumberOfBasePoints) returns a fixed placeholder instead of running
        /// its edit check. Only ExecuteInfoProviderWorkaround sets them, and only for the span of
        /// one change notification.
        /// </summary>
        private bool sharedXInputAxisWorkaround = false;
        private bool sharedYInputAxisWorkaround = false;
        private bool numberOfBasePointsWorkaround = false;
        /// <summary>
        /// Created on first access of SwitchInvalidValueCommand and disposed on close together with
        /// the other commands.
        /// </summary>
        private RelayCommand switchInvalidValueCommand;
        /// <summary>
        /// True while the invalid value is edited as an internal numerical specification, false for
        /// a physical application specification. BeforeOpeningDialog sets it from the stored
        /// value's type and SwitchInvalidValue flips it. It also decides what kind of value the
        /// InvalidValue setter creates when the element has none yet.
        /// </summary>
        private bool _internalInvalidValue = false;

        /// <summary>
        /// switch between physical or internal representation of invalid value interface
        /// </summary>
        public ICommand SwitchInvalidValueCommand
        {
            get
            {
                // The command has no can-execute predicate, so it is always enabled; its parameter
                // is handed on unchanged to SwitchInvalidValue, which does not use it.
                return switchInvalidValueCommand ?? (switchInvalidValueCommand = new RelayCommand(delegate(object dummy)
                         { SwitchInvalidValue(dummy); }));
            }
        }

        /// <summary>
        /// Flips between the internal and the physical representation while keeping the text the
        /// user sees. The current text is read first, then an existing stored value is replaced by
        /// a new specification of the other kind, and the saved text is written back through the
        /// InvalidValue setter.
        /// </summary>
        private void SwitchInvalidValue(object dummy)
        {
            // Must be read before the flag flips and the specification is replaced, because
            // afterwards the getter would read the newly created specification instead of the old
            // content.
            string value = InvalidValue;
            _internalInvalidValue = !_internalInvalidValue;

            // With no stored invalid value nothing is replaced and only the flag changes. Example:
            // no value and flag false gives a text of "", the flag becomes true, nothing is
            // written, and the next entry in the field skips the application specification in the
            // setter and goes straight to TrySetInvalidValue.
            if (Element.InvalidValue != null)
            {
                if (_internalInvalidValue)
                {
                    Element.CreateOrGetSwDataDefProps().InvalidValue.SetNewNumericalValueSpecification();
                }
                else
                {
                    Element.CreateOrGetSwDataDefProps().InvalidValue.SetNewApplicationValueSpecification();
                }
            }
            // An empty text is not written back, so switching never calls TrySetInvalidValue with
            // an empty string.
            if (!String.IsNullOrEmpty(value))
            {
                InvalidValue = value;
            }

            // The label and the tooltip both derive from the flag, so they are refreshed together
            // with the value.
            OnPropertyChanged("InvalidValue");
            OnPropertyChanged("LabelInvalidValue");
            OnPropertyChanged("TooltipSwitchInvalidValue");
        }

        #region properties
        /// <summary>
        /// ViewModel
        /// </summary>
        public ApplicationPrimitiveDataTypeViewModel()
        {
            // Fixed numbers handed to the base dialog; only the last two are named, as the minimum
            // height and width.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 580;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 545;
            DialogMinWidth = 620;
        }

        /// <summary>
        /// Openingdialog
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            // Base set-up runs first. The read-only state can only become stricter here: it
            // becomes true when the element reports it is not writeable, and a true value from the
            // base is never cleared.
            base.BeforeOpeningDialog();
            IsReadOnly = IsReadOnly || !Element.CheckIsWriteable();
            // The flag passed is the negation of InternalLimits, the same condition that
            // HandleCompuMethodCategorySwitch later uses to set Physical. A TEXTTABLE scaling
            // therefore starts the limits view in internal mode and any other state starts it in
            // physical mode.
            minMaxViewModel = new MinMaxControlViewModel(base.Element, this, !InternalLimits());
            SwDataDefPropsViewModel = new torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary.SwDataDefPropsControlViewModel(base.Element, this);
            // Gives the child the current category so that its category-dependent state starts in
            // step; the SelectedCategory setter keeps it in step afterwards.
            SwDataDefPropsViewModel.Category = SelectedCategory;
            // The remapper is created on each opening and disposed on close, so it exists only
            // while the dialog is open.
            ConsistentAdtRemapper = new ConsistentAdtRemapImpl(this, Element);

            // The type of the stored value sets the starting representation: a numerical
            // specification means internal, and anything else, including no value at all, means
            // physical.
            _internalInvalidValue = Element.InvalidValue is INumericalValueSpecification;
        }

        /// <summary>
        /// After the base has opened the dialog, the placeholder pass forces the three validated
        /// bindings to change. The empty property name then tells WPF bindings that all properties
        /// changed, so every field re-reads the model and the validated getters re-run their
        /// checks.
        /// </summary>
        public override void DialogOpened()
        {
            base.DialogOpened();
            ExecuteInfoProviderWorkaround();
            OnPropertyChanged("");
        }

        /// <summary>
        /// Closingdialog
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // Disposes both child view models and every command created during the session.
            // Commands the view never requested are still null and are skipped.
            if (null != MinMaxViewModel)
            {
                MinMaxViewModel.Dispose();
            }

            if (null != SwDataDefPropsViewModel)
            {
                SwDataDefPropsViewModel.Dispose();
            }

            if (selectScalingCommand != null)
            {
                selectScalingCommand.Dispose();
            }

            if (clearScalingCommand != null)
            {
                clearScalingCommand.Dispose();
            }

            if (selectUnitCommand != null)
            {
                selectUnitCommand.Dispose();
            }

            if (clearUnitCommand != null)
            {
                clearUnitCommand.Dispose();
            }

            if (switchInvalidValueCommand != null)
            {
                switchInvalidValueCommand.Dispose();
            }

            if (propertiesScalingCommand != null)
            {
                propertiesScalingCommand.Dispose();
            }

            if (propertiesUnitCommand != null)
            {
                propertiesUnitCommand.Dispose();
            }

            if (selectSharedXInputAxisCommand != null)
            {
                selectSharedXInputAxisCommand.Dispose();
            }

            if (clearSharedXInputAxisCommand != null)
            {
                clearSharedXInputAxisCommand.Dispose();
            }

            if (propertiesSharedXInputAxisCommand != null)
            {
                propertiesSharedXInputAxisCommand.Dispose();
            }

            if (selectSharedYInputAxisCommand != null)
            {
                selectSharedYInputAxisCommand.Dispose();
            }

            if (clearSharedYInputAxisCommand != null)
            {
                clearSharedYInputAxisCommand.Dispose();
            }

            if (propertiesSharedYInputAxisCommand != null)
            {
                propertiesSharedYInputAxisCommand.Dispose();
            }

            if (selectRecordLayoutCommand != null)
            {
                selectRecordLayoutCommand.Dispose();
            }

            if (clearRecordLayoutCommand != null)
            {
                clearRecordLayoutCommand.Dispose();
            }

            if (propertiesRecordLayoutCommand != null)
            {
                propertiesRecordLayoutCommand.Dispose();
            }

            if (selectInputVariableTypeCommand != null)
            {
                selectInputVariableTypeCommand.Dispose();
            }

            if (clearInputVariableTypeCommand != null)
            {
                clearInputVariableTypeCommand.Dispose();
            }

            if (propertiesInputVariableTypeCommand != null)
            {
                propertiesInputVariableTypeCommand.Dispose();
            }

            if (selectValueAxisDataTypeCommand != null)
            {
                selectValueAxisDataTypeCommand.Dispose();
            }

            if (clearValueAxisDataTypeCommand != null)
            {
                clearValueAxisDataTypeCommand.Dispose();
            }

            if (propertiesValueAxisDataTypeCommand != null)
            {
                propertiesValueAxisDataTypeCommand.Dispose();
            }

            // The fields are cleared after disposal so that the null checks in OnSelectedTabChange
            // and OnOkButtonClicked skip the disposed children.
            minMaxViewModel = null;
            SwDataDefPropsViewModel = null;
            // Unlike the other children, the remapper is disposed without a null check, so it must
            // have been created by BeforeOpeningDialog beforehand.
            ConsistentAdtRemapper.Dispose();
            ConsistentAdtRemapper = null;

            // base clean up must be performed last
            base.BeforeClosingDialog();
        }
        #endregion

        #region observables

        /// <summary>
        /// Same refresh as DialogOpened, followed by a refresh of the children. The min/max errors
        /// are cleared before that child raises its own change for all properties, so errors
        /// recorded before the tab switch do not carry over unless they are raised again.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();
            ExecuteInfoProviderWorkaround();
            OnPropertyChanged("");
            if (null != minMaxViewModel)
            {
                minMaxViewModel.ClearErrors();
                minMaxViewModel.OnPropertyChanged("");
                // Notified only inside the min/max null check; both children are created together
                // in BeforeOpeningDialog and cleared together on close.
                SwDataDefPropsViewModel.OnSelectedTabChange();
            }
        }

        /// <summary>
        /// For each of the three validated properties, raises a change while its flag makes the
        /// getter return a placeholder (-1 or "&lt;dummy&gt;"), then clears the flag. A binding
        /// that reads during that notification gets the placeholder, so its next read, triggered by
        /// the OnPropertyChanged("") that every caller raises right after, yields a changed value
        /// and runs the getter's error check again.
        /// </summary>
        private void ExecuteInfoProviderWorkaround()
        {
            // Each flag is reset immediately after its own notification; if it stayed true, the
            // getter would keep returning -1 and never validate.
            numberOfBasePointsWorkaround = true;
            OnPropertyChanged(nameof(NumberOfBasePoints));
            numberOfBasePointsWorkaround = false;

            sharedXInputAxisWorkaround = true;
            OnPropertyChanged(nameof(SharedXInputAxis));
            sharedXInputAxisWorkaround = false;

            sharedYInputAxisWorkaround = true;
            OnPropertyChanged(nameof(SharedYInputAxis));
            sharedYInputAxisWorkaround = false;
        }

        /// <summary>
        /// Closing Dialog on ok button click.
        /// </summary>
        protected override void OnOkButtonClicked()
        {
            // Before the base handles OK, the SwDataDefProps child raises a change for all its
            // properties so its bindings re-read the model; the null check covers an OK after the
            // children were cleared.
            if (null != SwDataDefPropsViewModel)
            {
                SwDataDefPropsViewModel.OnPropertyChanged("");
            }

            // Base handling comes last, after the child refresh.
            base.OnOkButtonClicked();
        }
        #endregion

        #region attributes
        /// <summary>
        /// True only when a compu method is set and its category is exactly "TEXTTABLE", compared
        /// case-sensitively. No scaling, or any other category, gives false.
        /// </summary>
        private bool InternalLimits()
        {
            return null != base.Element.CompuMethod && base.Element.CompuMethod.Category.Value == "TEXTTABLE";
        }

        /// <summary>
        /// Switches the min/max view to physical limits. If the data constraint carries an internal
        /// maximum or minimum, a message is shown first; the switch happens whether or not the
        /// message appeared.
        /// </summary>
        private void HandleToPhysicalDataConstrSwitch()
        {
            if (null != base.Element.DataConstr)
            {
                if (null != base.Element.DataConstr.StrongestInternalMax || null != base.Element.DataConstr.StrongestInternalMin)
                {
                    SoftwareSystemsMessages.PhysicalConstraintsAreDisplayeNowMessage().Submit().Display();
                }
            }
            minMaxViewModel.Physical = true;
        }

        /// <summary>
        /// Mirror of the physical switch: a physical maximum or minimum in the data constraint
        /// triggers the TEXTTABLE message before the view is set to internal limits.
        /// </summary>
        private void HandleToInternalDataConstrSwitch()
        {
            if (null != base.Element.DataConstr)
            {
                if (null != base.Element.DataConstr.StrongestPhysMax || null != base.Element.DataConstr.StrongestPhysMin)
                {
                    SoftwareSystemsMessages.TexttablePhysicalConstrMessage().Submit().Display();
                }
            }
            minMaxViewModel.Physical = false;
        }
        #endregion

        #region commands

        /// <summary>
        /// Clearing is offered only for a unit that is set and whose inheritance kind is not
        /// Inherited. A Redefined or NotInherited unit can be cleared; an inherited one cannot.
        /// </summary>
        private bool CanClearUnit(object dummy)
        {
            return base.Element != null && base.Element.Unit != null && base.Element.UnitInheritance().Kind != PropertyInheritanceEnum.Inherited;
        }

        /// <summary>
        /// A full refresh follows because the unit text, the inheritance icon and tooltip, and the
        /// visibility of the properties button all derive from the unit.
        /// </summary>
        private void ClearUnit(object dummy)
        {
            base.Element.TrySetUnit(null);
            OnPropertyChanged("");
        }

        /// <summary>
        /// Opens a unit picker that preselects the current unit, which may be null. The first
        /// selected element is applied only when the result converts to true and the selection is
        /// not empty. A rejected unit shows the check message, and the dependent properties are
        /// refreshed in both cases.
        /// </summary>
        private void ShowUnitSelectionDialog(object dummy)
        {
            SelectionDialogConfiguration<IUnit> config = new SelectionDialogConfiguration<IUnit>()
            {
                PreSelectedElements = new IBaseElement[] { base.Element.Unit }
            };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(config);

            if (result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                ElementCheckResult check = base.Element.TrySetUnit((IUnit)result.GetSelectedElements().First());
                if (!check)
                {
                    check.Message.Submit().Display();
                }
                // Only the listed names are refreshed, not all properties; a property that depends
                // on the unit but is missing from this list keeps its last bound value.
                OnPropertyChanged("Unit");
                OnPropertyChanged("UnitInheritanceToolTip");
                OnPropertyChanged("UnitInheritanceIcon");
                OnPropertyChanged("InheritanceIconVisible");
                OnPropertyChanged("PropertiesUnitIsVisible");
            }
        }

        /// <summary>
        /// Needs a current axis and a passing element edit check; this is the same condition the
        /// properties command uses.
        /// </summary>
        private bool CanClearSharedXInputAxis(object dummy)
        {
            return base.Element.SharedXInputAxis != null && CanEditSharedXInputAxis;
        }

        /// <summary>
        /// Assigns null directly rather than through a Try setter, so no check message can appear.
        /// The full refresh also re-runs the SharedXInputAxis getter and its edit check.
        /// </summary>
        private void ClearSharedXInputAxis(object dummy)
        {
            base.Element.SharedXInputAxis = null;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// The picker offers only application primitive data types whose category is exactly
        /// "COM_AXIS". The first selection is assigned directly, with no check result to report.
        /// The command that opens this picker is enabled only while CanEditSharedXInputAxis holds.
        /// </summary>
        private void ShowSharedXInputAxisSelectionDialog(object dummy)
        {
            SelectionDialogConfiguration<IApplicationPrimitiveDataType> config = new SelectionDialogConfiguration<IApplicationPrimitiveDataType>()
            {
                PreSelectedElements = new IBaseElement[] { base.Element.SharedXInputAxis },
                ElementFilter = (adt => adt.Category.Value == "COM_AXIS")
            };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(config);

            if (result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                base.Element.SharedXInputAxis = (IApplicationPrimitiveDataType)result.GetSelectedElements().First();
                OnPropertyChanged("SharedXInputAxis");
            }
        }

        /// <summary>
        /// Same condition as clearing: an axis must be set and the element's edit check must pass.
        /// </summary>
        private bool CanPropertiesSharedXInputAxis(object dummy)
        {
            return base.Element.SharedXInputAxis != null && CanEditSharedXInputAxis;
        }

        /// <summary>
        /// Opens the referenced axis in its own dialog with this view model passed along.
        /// Everything is refreshed afterwards because that dialog can change the short name shown
        /// here.
        /// </summary>
        private void PropertiesSharedXInputAxis(object obj)
        {
            DialogManager.ShowDialog(base.Element.SharedXInputAxis, this);
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Y-axis counterpart of CanClearSharedXInputAxis, using the element's Y edit check.
        /// </summary>
        private bool CanClearSharedYInputAxis(object dummy)
        {
            return base.Element.SharedYInputAxis != null && CanEditSharedYInputAxis;
        }

        /// <summary>
        /// Direct null assignment as for the X axis; the full refresh re-runs the SharedYInputAxis
        /// getter and its edit check.
        /// </summary>
        private void ClearSharedYInputAxis(object dummy)
        {
            base.Element.SharedYInputAxis = null;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Same COM_AXIS filter and direct assignment as the X-axis picker, gated by
        /// CanEditSharedYInputAxis.
        /// </summary>
        private void ShowSharedYInputAxisSelectionDialog(object dummy)
        {
            SelectionDialogConfiguration<IApplicationPrimitiveDataType> config = new SelectionDialogConfiguration<IApplicationPrimitiveDataType>()
            {
                PreSelectedElements = new IBaseElement[] { base.Element.SharedYInputAxis },
                ElementFilter = (adt => adt.Category.Value == "COM_AXIS")
            };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(config);

            if (result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                base.Element.SharedYInputAxis = (IApplicationPrimitiveDataType)result.GetSelectedElements().First();
                OnPropertyChanged("SharedYInputAxis");
            }
        }

        private bool CanPropertiesSharedYInputAxis(object dummy)
        {
            return base.Element.SharedYInputAxis != null && CanEditSharedYInputAxis;
        }

        /// <summary>
        /// After editing the referenced Y axis in its own dialog, all properties are refreshed so
        /// the shown name follows any rename.
        /// </summary>
        private void PropertiesSharedYInputAxis(object obj)
        {
            DialogManager.ShowDialog(base.Element.SharedYInputAxis, this);
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Only a record layout that is set can be cleared; no edit check applies, unlike the
        /// shared axes.
        /// </summary>
        private bool CanClearRecordLayout(object dummy)
        {
            return base.Element.RecordLayout != null;
        }

        /// <summary>
        /// Clearing assigns the property directly, while selecting goes through the SwDataDefProps
        /// Try setter below.
        /// </summary>
        private void ClearRecordLayout(object dummy)
        {
            base.Element.RecordLayout = null;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// The picker has no filter, so any ISwRecordLayout can be chosen. The selection is set
        /// through TrySetSwRecordLayoutRef on the SwDataDefProps, which CreateOrGetSwDataDefProps
        /// creates if missing, and a failed check shows its message.
        /// </summary>
        private void ShowRecordLayoutSelectionDialog(object dummy)
        {
            SelectionDialogConfiguration<ISwRecordLayout> config = new SelectionDialogConfiguration<ISwRecordLayout>()
            {
                PreSelectedElements = new IBaseElement[] { base.Element.RecordLayout }
            };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(config);

            if (result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                ElementCheckResult check = base.Element.CreateOrGetSwDataDefProps().TrySetSwRecordLayoutRef((ISwRecordLayout)result.GetSelectedElements().First());
                if (!check)
                {
                    check.Message.Submit().Display();
                }
                OnPropertyChanged("RecordLayout");
            }
        }

        private bool CanPropertiesRecordLayout(object dummy)
        {
            return base.Element.RecordLayout != null;
        }

        /// <summary>
        /// Opens the record layout's own dialog and then refreshes everything, since the shown
        /// short name may have changed.
        /// </summary>
        private void PropertiesRecordLayout(object obj)
        {
            DialogManager.ShowDialog(base.Element.RecordLayout, this);
            OnPropertyChanged(string.Empty);
        }

        private bool CanClearInputVariableType(object dummy)
        {
            return base.Element.InputVariableType != null;
        }

        /// <summary>
        /// Direct null assignment followed by a full refresh.
        /// </summary>
        private void ClearInputVariableType(object dummy)
        {
            base.Element.InputVariableType = null;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Only types whose category is exactly "VALUE" or "BOOLEAN" are offered. The first
        /// selection is assigned directly, without a check result.
        /// </summary>
        private void ShowInputVariableTypeSelectionDialog(object dummy)
        {
            SelectionDialogConfiguration<IApplicationPrimitiveDataType> config = new SelectionDialogConfiguration<IApplicationPrimitiveDataType>()
            {
                PreSelectedElements = new IBaseElement[] { base.Element.InputVariableType },
                ElementFilter = (adt => adt.Category.Value == "VALUE" || adt.Category.Value == "BOOLEAN")
            };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(config);

            if (result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                base.Element.InputVariableType = (IApplicationPrimitiveDataType)result.GetSelectedElements().First();
                OnPropertyChanged("InputVariableType");
            }
        }

        private bool CanPropertiesInputVariableType(object dummy)
        {
            return base.Element.InputVariableType != null;
        }

        /// <summary>
        /// Opens the input variable type's own dialog and then refreshes all properties.
        /// </summary>
        private void PropertiesInputVariableType(object obj)
        {
            DialogManager.ShowDialog(base.Element.InputVariableType, this);
            OnPropertyChanged(string.Empty);
        }

        private bool CanClearValueAxisDataType(object dummy)
        {
            return base.Element.ValueAxisDataType != null;
        }

        /// <summary>
        /// Direct null assignment; selection, by contrast, goes through TrySetValueAxisDataTypeRef.
        /// </summary>
        private void ClearValueAxisDataType(object dummy)
        {
            base.Element.ValueAxisDataType = null;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Same VALUE or BOOLEAN filter as the input variable picker, but the selection is set
        /// through the SwDataDefProps Try setter, creating the props if needed, and a failed check
        /// shows its message.
        /// </summary>
        private void ShowValueAxisDataTypeSelectionDialog(object dummy)
        {
            SelectionDialogConfiguration<IApplicationPrimitiveDataType> config = new SelectionDialogConfiguration<IApplicationPrimitiveDataType>()
            {
                PreSelectedElements = new IBaseElement[] { base.Element.ValueAxisDataType },
                ElementFilter = (adt => adt.Category.Value == "VALUE" || adt.Category.Value == "BOOLEAN")
            };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(config);

            if (result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                ElementCheckResult check = base.Element.CreateOrGetSwDataDefProps().TrySetValueAxisDataTypeRef((IApplicationPrimitiveDataType)result.GetSelectedElements().First());
                if (!check)
                {
                    check.Message.Submit().Display();
                }
                OnPropertyChanged("ValueAxisDataType");
            }
        }

        private bool CanPropertiesValueAxisDataType(object dummy)
        {
            return base.Element.ValueAxisDataType != null;
        }

        /// <summary>
        /// Opens the value axis data type's own dialog and then refreshes all properties.
        /// </summary>
        private void PropertiesValueAxisDataType(object obj)
        {
            DialogManager.ShowDialog(base.Element.ValueAxisDataType, this);
            OnPropertyChanged(string.Empty);
        }
        #endregion

        #region commands

        /// <summary>
        /// Each command getter builds its RelayCommand on first access and returns that same
        /// instance afterwards. The select commands for unit, record layout, input variable type,
        /// value axis type and scaling carry no can-execute predicate.
        /// </summary>
        public ICommand SelectUnitCommand
        {
            get { return selectUnitCommand ?? (selectUnitCommand = new RelayCommand(ShowUnitSelectionDialog)); }
        }

        public ICommand ClearUnitCommand
        {
            get { return clearUnitCommand ?? (clearUnitCommand = new RelayCommand(ClearUnit, CanClearUnit)); }
        }

        public ICommand SelectSharedXInputAxisCommand
        {
            // The lambda re-evaluates CanEditSharedXInputAxis on every can-execute query, which
            // calls the element's edit check each time.
            get { return selectSharedXInputAxisCommand ?? (selectSharedXInputAxisCommand = new RelayCommand(ShowSharedXInputAxisSelectionDialog, o => CanEditSharedXInputAxis)); }
        }

        public ICommand ClearSharedXInputAxisCommand
        {
            get { return clearSharedXInputAxisCommand ?? (clearSharedXInputAxisCommand = new RelayCommand(ClearSharedXInputAxis, CanClearSharedXInputAxis)); }
        }

        public ICommand PropertiesSharedXInputAxisCommand
        {
            get { return propertiesSharedXInputAxisCommand ?? (propertiesSharedXInputAxisCommand = new RelayCommand(PropertiesSharedXInputAxis, CanPropertiesSharedXInputAxis)); }
        }

        public ICommand SelectSharedYInputAxisCommand
        {
            // Y-axis select command, gated the same way by the element's Y edit check.
            get { return selectSharedYInputAxisCommand ?? (selectSharedYInputAxisCommand = new RelayCommand(ShowSharedYInputAxisSelectionDialog, o => CanEditSharedYInputAxis)); }
        }

        public ICommand ClearSharedYInputAxisCommand
        {
            get { return clearSharedYInputAxisCommand ?? (clearSharedYInputAxisCommand = new RelayCommand(ClearSharedYInputAxis, CanClearSharedYInputAxis)); }
        }

        public ICommand PropertiesSharedYInputAxisCommand
        {
            get { return propertiesSharedYInputAxisCommand ?? (propertiesSharedYInputAxisCommand = new RelayCommand(PropertiesSharedYInputAxis, CanPropertiesSharedYInputAxis)); }
        }

        public ICommand SelectRecordLayoutCommand
        {
            get { return selectRecordLayoutCommand ?? (selectRecordLayoutCommand = new RelayCommand(ShowRecordLayoutSelectionDialog)); }
        }

        public ICommand ClearRecordLayoutCommand
        {
            get { return clearRecordLayoutCommand ?? (clearRecordLayoutCommand = new RelayCommand(ClearRecordLayout, CanClearRecordLayout)); }
        }

        public ICommand PropertiesRecordLayoutCommand
        {
            get { return propertiesRecordLayoutCommand ?? (propertiesRecordLayoutCommand = new RelayCommand(PropertiesRecordLayout, CanPropertiesRecordLayout)); }
        }

        public ICommand SelectInputVariableTypeCommand
        {
            get { return selectInputVariableTypeCommand ?? (selectInputVariableTypeCommand = new RelayCommand(ShowInputVariableTypeSelectionDialog)); }
        }

        public ICommand ClearInputVariableTypeCommand
        {
            get { return clearInputVariableTypeCommand ?? (clearInputVariableTypeCommand = new RelayCommand(ClearInputVariableType, CanClearInputVariableType)); }
        }

        public ICommand PropertiesInputVariableTypeCommand
        {
            get { return propertiesInputVariableTypeCommand ?? (propertiesInputVariableTypeCommand = new RelayCommand(PropertiesInputVariableType, CanPropertiesInputVariableType)); }
        }

        public ICommand SelectValueAxisDataTypeCommand
        {
            get { return selectValueAxisDataTypeCommand ?? (selectValueAxisDataTypeCommand = new RelayCommand(ShowValueAxisDataTypeSelectionDialog)); }
        }

        public ICommand ClearValueAxisDataTypeCommand
        {
            get { return clearValueAxisDataTypeCommand ?? (clearValueAxisDataTypeCommand = new RelayCommand(ClearValueAxisDataType, CanClearValueAxisDataType)); }
        }

        public ICommand PropertiesValueAxisDataTypeCommand
        {
            get { return propertiesValueAxisDataTypeCommand ?? (propertiesValueAxisDataTypeCommand = new RelayCommand(PropertiesValueAxisDataType, CanPropertiesValueAxisDataType)); }
        }
        #endregion

        #region properties

        /// <summary>
        /// returns the viewmodel of the swdatadefprops child tab which contains all information concerning sw data def props
        /// </summary>
        public SwDataDefPropsControlViewModel SwDataDefPropsViewModel { get; private set; }

        /// <summary>
        /// all possible categories
        /// </summary>
        public object Categories { get { return ApplicationDataTypeInfo.ValidPrimitiveCategories; } }

        /// <summary>
        /// property for category selection
        /// </summary>
        public string SelectedCategory
        {
            // The category string drives every Visibility property below and the Unsupported flag.
            get { return base.Element.Category.Value; }
            // Tries the element change, then hands the same value to the SwDataDefProps child.
            // Afterwards the min/max errors are cleared and both this view model and the min/max
            // child refresh all properties, so every category-dependent Visibility is
            // re-evaluated.
            set
            {
                base.Element.TrySetCategory(value);
                if (null != SwDataDefPropsViewModel)
                {
                    SwDataDefPropsViewModel.Category = value;
                }

                // Used without a null check, so a category change is expected only between
                // BeforeOpeningDialog and BeforeClosingDialog.
                MinMaxViewModel.ClearErrors();
                // The placeholder pass runs before the full refresh so the three validated fields
                // re-run their checks for the new category.
                ExecuteInfoProviderWorkaround();
                OnPropertyChanged("");
                MinMaxViewModel.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// viewmodel for minmax tab
        /// </summary>
        public MinMaxControlViewModel MinMaxViewModel
        {
            get { return minMaxViewModel; }
            set
            {
                // Raises a change so that a view bound to the child picks up a replaced instance.
                minMaxViewModel = value;
                OnPropertyChanged("MinMaxViewModel");
            }
        }

        /// <summary>
        /// returns the visibility of the value fields
        /// </summary>
        public Visibility InvalidValueVisible
        {
            // Visible for VALUE and STRING only; all comparisons in these Visibility getters are
            // exact and case-sensitive.
            get { return ((Element.Category.Value == "VALUE" || Element.Category.Value == "STRING") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the visibility of the blocksize field
        /// </summary>
        public Visibility BlockSizeVisible
        {
            // Block size is shown for VAL_BLK only.
            get { return (Element.Category.Value == "VAL_BLK" ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the visibility of the swtextsize field
        /// </summary>
        public Visibility SwTextPropsVisible
        {
            get { return (Element.Category.Value == "STRING" ? Visibility.Visible : Visibility.Collapsed); }
        }

        public Visibility DataConstrVisible
        {
            // Data constraints are shown for VALUE, VAL_BLK and ARRAY.
            get { return (Element.Category.Value == "VALUE" || Element.Category.Value == "VAL_BLK" || Element.Category.Value == "ARRAY") ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// returns the visibility of the unit field
        /// </summary>
        public Visibility UnitVisible
        {
            get { return (Element.Category.Value == "VALUE" || Element.Category.Value == "VAL_BLK") ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// returns the visibility of the sharedaxis field
        /// </summary>
        public Visibility SharedXInputAxisVisible
        {
            // Example: for CURVE, the shared X axis, record layout and value axis type are
            // visible, while the unit, scaling, invalid value, block size, text size, data
            // constraint, shared Y axis, base points and input variable type fields are collapsed.
            // MAP additionally shows the shared Y axis.
            get { return ((Element.Category.Value == "CURVE" || Element.Category.Value == "MAP") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the visibility of the sharedYaxis field
        /// </summary>
        public Visibility SharedYInputAxisVisible
        {
            get { return ((Element.Category.Value == "MAP") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the visibility of the recordlayout field
        /// </summary>
        public Visibility RecordLayoutVisible
        {
            get { return ((Element.Category.Value == "COM_AXIS" || Element.Category.Value == "CURVE" || Element.Category.Value == "MAP") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the visibility of the numberofbasepoints field
        /// </summary>
        public Visibility NumberOfBasePointsVisible
        {
            // Example: COM_AXIS shows only the base points, the input variable type and the record
            // layout among the category-dependent fields.
            get { return ((Element.Category.Value == "COM_AXIS") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the visibility of the inputvariabletype field
        /// </summary>
        public Visibility InputVariableTypeVisible
        {
            get { return ((Element.Category.Value == "COM_AXIS") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the visibility of the valueaxisdatatype field
        /// </summary>
        public Visibility ValueAxisDataTypeVisible
        {
            get { return ((Element.Category.Value == "CURVE" || Element.Category.Value == "MAP") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// returns the scaling of the application primitive data type
        /// </summary>
        public string Scaling
        {
            // Shows the compu method's short name, or an empty string when no scaling is set.
            get { return base.Element.CompuMethod != null ? base.Element.CompuMethod.ShortName.Value : string.Empty; }
        }

        /// <summary>
        /// returns the unit of the application primitive data type
        /// </summary>
        public string Unit
        {
            get { return base.Element.Unit != null ? base.Element.Unit.ShortName.Value : string.Empty; }
        }

        /// <summary>
        /// returns the array size semantic values of the application data type
        /// </summary>
        public Array ArraySizeSemanticsValues
        {
            // Enum.GetValues yields every declared value of the enum, giving the full list for the
            // selection box.
            get { return Enum.GetValues(typeof(ArraySizeSemanticsEnum)); }
        }

        /// <summary>
        /// returns the array size semantic of the application data type
        /// </summary>
        public ArraySizeSemanticsEnum ArraySizeSemantic
        {
            get { return base.Element.ArraySizeSemantics; }
            // The setter goes through the element's Try setter and raises no change notification
            // itself.
            set { base.Element.TrySetArraySizeSemantics(value); }
        }

        /// <summary>
        /// returns the swmaxtextsize of the application primitive data type
        /// </summary>
        public string SwMaxTextSize
        {
            // Shows the readable content of the stored size or an empty string. The setter passes
            // the raw text to TrySetSwMaxTextSize and raises no change notification.
            get { return base.Element.SwMaxTextSize != null ? base.Element.SwMaxTextSize.ReadableContent() : string.Empty; }
            set { base.Element.TrySetSwMaxTextSize(value); }
        }

        /// <summary>
        /// returns the blocksize of the application primitive data type
        /// </summary>
        public string BlockSize
        {
            // Same pattern as SwMaxTextSize: readable content or empty on read, raw text handed to
            // the Try setter on write.
            get { return base.Element.BlockSize != null ? base.Element.BlockSize.ReadableContent() : string.Empty; }
            set { base.Element.TrySetBlockSize(value); }
        }

        /// <summary>
        /// returns the invalid value of the application primitive data type
        /// </summary>
        public string InvalidValue
        {
            // Returns the readable string of whichever specification kind is stored, or an empty
            // string when there is none.
            get { return Element.InvalidValue != null ? Element.InvalidValue.ReadableString() : string.Empty; }
            set
            {
                // On an element without an invalid value, a first value is stored as a physical
                // application specification unless the internal flag is set; in the internal case
                // TrySetInvalidValue receives the text with no specification created beforehand.
                if (Element.InvalidValue == null)
                {
                    if (!_internalInvalidValue)
                    {
                        // the old default is an application value spec so set it
                        Element.CreateOrGetSwDataDefProps().InvalidValue.SetNewApplicationValueSpecification();
                    }

                }
                Element.TrySetInvalidValue(value);
                OnPropertyChanged("InvalidValue");
            }
        }

        /// <summary>
        /// returns the unitinheritance icon of the application primitive data type
        /// </summary>
        public ImageSource UnitInheritanceIcon
        {
            // Builds a new BitmapImage from a pack URI on each read, with BeginInit and EndInit
            // bracketing the UriSource assignment as BitmapImage initialisation requires.
            // NotInherited, and any kind not listed, gives no icon.
            get
            {
                switch (base.Element.UnitInheritance().Kind)
                {
                    case torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.PropertyInheritanceEnum.NotInherited:
                    default:
                        return null;
                    case torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.PropertyInheritanceEnum.Inherited:
                        System.Windows.Media.Imaging.BitmapImage defaultImageInherit = new System.Windows.Media.Imaging.BitmapImage();
                        defaultImageInherit.BeginInit();
                        defaultImageInherit.UriSource = new Uri(@"pack://application:,,,/torneTec.SystemDesk.DomainDialogs.SoftwareSystems;component/Resources/Inheritance_Inherit.png");
                        defaultImageInherit.EndInit();
                        return defaultImageInherit;
                    case torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.PropertyInheritanceEnum.Redefined:
                        System.Windows.Media.Imaging.BitmapImage defaultImageRedefine = new System.Windows.Media.Imaging.BitmapImage();
                        defaultImageRedefine.BeginInit();
                        defaultImageRedefine.UriSource = new Uri(@"pack://application:,,,/torneTec.SystemDesk.DomainDialogs.SoftwareSystems;component/Resources/Inheritance_Redefine.png");
                        defaultImageRedefine.EndInit();
                        return defaultImageRedefine;
                }
            }
        }

        /// <summary>
        /// returns the unitinheritance tooltip of the application primitive data type
        /// </summary>
        public string UnitInheritanceToolTip
        {
            // The readable text comes from the same inheritance query that the icon and
            // CanClearUnit use.
            get { return base.Element.UnitInheritance().ReadableInfo; }
        }

        /// <summary>
        /// Lets code in the same assembly read the representation flag without going through the
        /// view's properties.
        /// </summary>
        internal bool InvalidValueIsInternal()
        {
            return _internalInvalidValue;
        }

        /// <summary>
        /// The text offers the opposite action: internal mode offers conversion to physical, and
        /// physical mode offers switching to internal.
        /// </summary>
        public string TooltipSwitchInvalidValue
        {
            get
            {
                if (InvalidValueIsInternal())
                {
                    return Resources.TooltipConvertToPhysicalInvalidValue;
                }
                else
                {
                    return Resources.TooltipSwitchToInternalInvalidValue;
                }
            }
        }

        /// <summary>
        /// The label names the current representation, following the same flag as the tooltip.
        /// </summary>
        public string LabelInvalidValue
        {
            get
            {
                if (InvalidValueIsInternal())
                {
                    return Resources.LabelInternalInvalidValue;
                }
                else
                {
                    return Resources.LabelPhysicalInvalidValue;
                }
            }
        }

        /// <summary>
        /// returns the shared x-axis of the application primitive data type
        /// </summary>
        public string SharedXInputAxis
        {
            // Besides returning a name, every read validates. It drops the stored error for this
            // property, re-runs the element's edit check, and on failure records it as an error
            // and shows an empty text, even when an axis is set. With the flag set, it returns the
            // placeholder and skips all of this.
            get
            {
                if (sharedXInputAxisWorkaround)
                {
                    return "<dummy>";
                }
                DeleteError("SharedXInputAxis");
                ElementCheckResult checkResult = Element.CheckCanEditSharedXInputAxis();
                if (!checkResult)
                {
                    AddError("SharedXInputAxis", checkResult);
                    return String.Empty;
                }
                return (Element.SharedXInputAxis != null) ? Element.SharedXInputAxis.ShortName.Value : string.Empty;
            }
        }

        /// <summary>
        /// determines if the shared x-axis can be changed
        /// </summary>
        public bool CanEditSharedXInputAxis
        {
            // Casting the check result to bool runs the same element check as the getter and the
            // command predicates, each time it is read.
            get { return (bool)Element.CheckCanEditSharedXInputAxis(); }
        }

        /// <summary>
        /// returns the shared y-axis of the application primitive data type
        /// </summary>
        public string SharedYInputAxis
        {
            // Y-axis counterpart of the SharedXInputAxis getter: the same placeholder, error
            // removal and edit check, against the Y axis.
            get
            {
                if (sharedYInputAxisWorkaround)
                {
                    return "<dummy>";
                }
                DeleteError("SharedYInputAxis");
                ElementCheckResult checkResult = Element.CheckCanEditSharedYInputAxis();
                if (!checkResult)
                {
                    AddError("SharedYInputAxis", checkResult);
                    return String.Empty;
                }
                return (Element.SharedYInputAxis != null) ? Element.SharedYInputAxis.ShortName.Value : string.Empty;
            }
        }

        public bool CanEditSharedYInputAxis
        {
            get { return (bool)Element.CheckCanEditSharedYInputAxis(); }
        }

        /// <summary>
        /// returns the record layout of the application primitive data type
        /// </summary>
        public string RecordLayout
        {
            get { return (base.Element.RecordLayout != null) ? base.Element.RecordLayout.ShortName.Value : string.Empty; }
        }

        /// <summary>
        /// returns the number of base points of the application primitive data type
        /// </summary>
        public int? NumberOfBasePoints
        {
            // Validates on each read like the shared axes. The placeholder is -1, and a failed
            // check records an error and returns null, so the field shows no number even if one is
            // stored.
            get
            {
                if (numberOfBasePointsWorkaround)
                {
                    return -1;
                }

                DeleteError("NumberOfBasePoints");
                ElementCheckResult checkResult = Element.CheckCanEditNumberOfBasePoints();
                if (!checkResult)
                {
                    AddError("NumberOfBasePoints", checkResult);
                    return null;
                }

                return base.Element.NumberOfBasePoints;
            }
            // Assigns directly without a check result and notifies, which re-runs the getter's
            // validation.
            set
            {
                base.Element.NumberOfBasePoints = value;
                OnPropertyChanged("NumberOfBasePoints");
            }
        }

        /// <summary>
        /// Negated edit check, for bindings that need a true value to lock the field.
        /// </summary>
        public bool CannotEditNumberOfBasePoints
        {
            get { return !(bool)Element.CheckCanEditNumberOfBasePoints(); }
        }

        /// <summary>
        /// returns the input variable type of the application primitive data type
        /// </summary>
        public string InputVariableType
        {
            // Short name of the chosen input variable type, or an empty string.
            get { return (base.Element.InputVariableType != null) ? base.Element.InputVariableType.ShortName.Value : string.Empty; }
        }

        /// <summary>
        /// returns the input axis data type of the application primitive data type
        /// </summary>
        public string ValueAxisDataType
        {
            // Short name of the chosen value axis data type, or an empty string.
            get { return (base.Element.ValueAxisDataType != null) ? base.Element.ValueAxisDataType.ShortName.Value : string.Empty; }
        }
        #endregion

        #region unsupported

        /// <summary>
        /// True for any category outside the seven listed, ARRAY included, since it is not among
        /// the cases; the match is exact and case-sensitive.
        /// </summary>
        public bool Unsupported
        {
            get
            {
                switch (Element.Category.Value)
                {
                    case "BOOLEAN":
                    case "VAL_BLK":
                    case "VALUE":
                    case "CURVE":
                    case "STRING":
                    case "COM_AXIS":
                    case "MAP":
                        return false;
                    default:
                        return true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Set on opening and disposed and cleared on closing; outside that window it is null.
        /// </summary>
        public ConsistentAdtRemapImpl ConsistentAdtRemapper { get; set; }

        #region compumethodrelated

        /// <summary>
        /// determines if ClearScaling method can be executed
        /// </summary>
        /// <param name="dummy"></param>
        /// <returns></returns>
        private bool CanClearScaling(object dummy)
        {
            // Clearing needs only a scaling to be set; unlike the unit, no inheritance kind is
            // checked.
            return base.Element != null && base.Element.CompuMethod != null;
        }

        /// <summary>
        /// Keeps the limits view consistent with the scaling. A TEXTTABLE scaling while physical
        /// limits are shown switches to internal, and a non-TEXTTABLE or absent scaling while
        /// internal limits are shown switches back to physical. Example: Physical true with
        /// TEXTTABLE takes the first branch; Physical false with any other category takes the
        /// second; the two consistent states change nothing.
        /// </summary>
        private void HandleCompuMethodCategorySwitch()
        {
            if (null != base.Element.CompuMethod && InternalLimits() && minMaxViewModel.Physical)
            {
                // internal limits can only be used with texttables
                HandleToInternalDataConstrSwitch();
            }
            else if (!minMaxViewModel.Physical && !InternalLimits())
            {
                // display physical limits, in case there are information available
                HandleToPhysicalDataConstrSwitch();
            }
        }

        /// <summary>
        /// Clears scaling
        /// </summary>
        /// <param name="dummy"></param>
        private void ClearScaling(object dummy)
        {
            // Without a scaling InternalLimits is false, so a view showing internal limits is
            // moved back to physical, with the message when internal bounds exist.
            base.Element.TrySetCompuMethod(null);
            if (!minMaxViewModel.Physical)
            {
                HandleToPhysicalDataConstrSwitch();
            }
            OnPropertyChanged("");
        }

        /// <summary>
        /// Shows scaling selection dialog
        /// </summary>
        /// <param name="dummy"></param>
        private void ShowScalingSelectionDialog(object dummy)
        {
            // The picker preselects the current scaling. Only a successful TrySetCompuMethod
            // triggers the limits switch; a rejected one shows its message and leaves the limits
            // mode as it was. The listed properties are refreshed in both cases.
            SelectionDialogConfiguration<ICompuMethod> config = new SelectionDialogConfiguration<ICompuMethod>()
            {
                PreSelectedElements = new IBaseElement[] { base.Element.CompuMethod }
            };
            SelectionDialogResult result = DialogManager.ShowSelectionDialog(config);

            if (result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                ElementCheckResult check = base.Element.TrySetCompuMethod((ICompuMethod)result.GetSelectedElements().First());
                if (!check)
                {
                    check.Message.Submit().Display();
                }
                else
                {
                    HandleCompuMethodCategorySwitch();
                }
                OnPropertyChanged("Scaling");
                OnPropertyChanged("Unit");
                OnPropertyChanged("UnitInheritanceToolTip");
                OnPropertyChanged("UnitInheritanceIcon");
                OnPropertyChanged("PropertiesScalingIsVisible");
                OnPropertyChanged("PropertiesUnitIsVisible");
                OnPropertyChanged("InheritanceIconVisible");
            }
        }

        /// <summary>
        /// Returns the scaling visibility
        /// </summary>
        public Visibility ScalingVisible
        {
            // The scaling is shown for VALUE, VAL_BLK and BOOLEAN only.
            get { return ((Element.Category.Value == "VALUE" || Element.Category.Value == "VAL_BLK" || Element.Category.Value == "BOOLEAN") ? Visibility.Visible : Visibility.Collapsed); }
        }

        /// <summary>
        /// Scaling select button command.
        /// </summary>
        public ICommand SelectScalingCommand
        {
            get { return selectScalingCommand ?? (selectScalingCommand = new RelayCommand(ShowScalingSelectionDialog)); }
        }

        /// <summary>
        /// Scaling clear button command.
        /// </summary>
        public ICommand ClearScalingCommand
        {
            get { return clearScalingCommand ?? (clearScalingCommand = new RelayCommand(ClearScaling, CanClearScaling)); }
        }

        /// <summary>
        /// Same condition as CanPropertiesScaling, exposed for binding the button's visibility.
        /// </summary>
        public bool PropertiesScalingIsVisible
        {
            get { return base.Element.CompuMethod != null; }
        }

        public ICommand PropertiesScalingCommand
        {
            get { return propertiesScalingCommand ?? (propertiesScalingCommand = new RelayCommand(PropertiesScaling, CanPropertiesScaling)); }
        }

        private bool CanPropertiesScaling(object obj)
        {
            return base.Element.CompuMethod != null;
        }

        /// <summary>
        /// Opens the compu method's own dialog and then refreshes all properties, since the shown
        /// scaling name may have changed.
        /// </summary>
        private void PropertiesScaling(object obj)
        {
            DialogManager.ShowDialog(base.Element.CompuMethod, this);
            OnPropertyChanged("");
        }

        public bool PropertiesUnitIsVisible
        {
            get { return base.Element.Unit != null; }
        }

        /// <summary>
        /// Declared here, apart from the other command fields, but disposed in BeforeClosingDialog
        /// with them.
        /// </summary>
        private RelayCommand clearScalingCommand;
        private RelayCommand selectScalingCommand;
        private RelayCommand propertiesScalingCommand;
        private RelayCommand propertiesUnitCommand;
        public ICommand PropertiesUnitCommand
        {
            get { return propertiesUnitCommand ?? (propertiesUnitCommand = new RelayCommand(PropertiesUnit, CanPropertiesUnit)); }
        }

        private bool CanPropertiesUnit(object obj)
        {
            return base.Element.Unit != null;
        }

        /// <summary>
        /// Opens the unit's own dialog and then refreshes all properties, as the unit name and
        /// inheritance display follow the unit.
        /// </summary>
        private void PropertiesUnit(object obj)
        {
            DialogManager.ShowDialog(base.Element.Unit, this);
            OnPropertyChanged("");
        }
        #endregion
    }
}
