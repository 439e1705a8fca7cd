/*
 * View model for a min/max control that shows and edits the limits of the data constraint
 * referenced from an element's SwDataDefProps. A flag chosen at construction, and switchable
 * through Physical, selects whether the physical or the internal strongest limits are shown and
 * written. Getters read the model on every call and cache nothing, while setters write through
 * TrySet calls whose message text becomes the per-field error. Commands are created lazily to
 * select, create, clear or open the referenced constraint, and each command notifies the affected
 * properties afterwards so bindings re-read the model.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System.Linq;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints
{
    public class MinMaxControlViewModel : BasePropertyChanged
    {
        #region Commands

        private RelayCommand createDataConstrCommand;
        public ICommand CreateDataConstrCommand
        {
            get
            {
                if (createDataConstrCommand == null)
                {
                    // Create is enabled only while DataConstr is null or empty, that is when there
                    // are no SwDataDefProps or no constraint is referenced.
                    createDataConstrCommand = new RelayCommand(CreateDataConstr, CanCreateDataConstr);
                }
                return createDataConstrCommand;
            }
        }

        private RelayCommand selectDataConstrCommand;
        public ICommand SelectDataConstrCommand
        {
            get
            {
                if (selectDataConstrCommand == null)
                {
                    selectDataConstrCommand = new RelayCommand(SelectDataConstr);
                }
                return selectDataConstrCommand;
            }
        }

        private RelayCommand clearDataConstrCommand;
        public ICommand ClearDataConstrCommand
        {
            get
            {
                if (clearDataConstrCommand == null)
                {
                    clearDataConstrCommand = new RelayCommand(ClearDataConstr, CanClearDataConstr);
                }
                return clearDataConstrCommand;
            }
        }

        private RelayCommand propertiesDataConstrCommand;
        public ICommand PropertiesDataConstrCommand
        {
            get
            {
                if (propertiesDataConstrCommand == null)
                {
                    // This reuses the clear check, so the properties command is enabled exactly
                    // when a constraint with a non-empty name is referenced.
                    propertiesDataConstrCommand = new RelayCommand(PropertiesDataConstr, CanClearDataConstr);
                }
                return propertiesDataConstrCommand;
            }
        }

        #endregion

        private readonly IHasSwDataDefProps defPropOwner;
        private readonly IPropertyViewModel ownerView;

        #region Properties

        /// <summary>
        /// True selects the physical limits and false the internal ones for Min, Max and both
        /// labels.
        /// </summary>
        private bool physLimits;

        internal bool Physical
        {
            get
            {
                return physLimits;
            }
            set
            {
                physLimits = value;
                // An empty property name signals that all properties changed, so switching mode
                // refreshes Min, Max, LabelMin and LabelMax together.
                OnPropertyChanged("");
            }
        }

        public bool IsReadOnly
        {
            get { return ownerView.IsReadOnly; }
        }

        public bool LimitEnabled
        {
            get
            {
                var swData = defPropOwner.GetSwDataDefProps();

                return swData != null
                       && swData.DataConstrRef.Value != null;
            }
        }

        public string DataConstr
        {
            get
            {
                var swData = defPropOwner.GetSwDataDefProps();

                // DataConstr has three states: null when the element has no SwDataDefProps, empty
                // when no constraint is referenced, otherwise the constraint's short name; the
                // can-execute checks treat null and empty alike.
                if (swData == null)
                {
                    return null;
                }

                var constr = swData.DataConstrRef.Value;

                if (constr == null)
                {
                    return string.Empty;
                }

                return constr.ShortName.Value;
            }
        }

        public string Min
        {
            get
            {
                var swData = defPropOwner.GetSwDataDefProps();

                if (swData == null || swData.DataConstrRef.Value == null)
                {
                    return null;
                }

                var constr = swData.DataConstrRef.Value;

                // In physical mode a missing physical minimum yields an empty string; the else-if
                // belongs to the outer if, so it never falls back to the internal minimum.
                if (physLimits)
                {
                    if (constr.StrongestPhysMin != null)
                    {
                        return constr.StrongestPhysMin.ReadableContent();
                    }
                }
                else if (constr.StrongestInternalMin != null)
                {
                    return constr.StrongestInternalMin.ReadableContent();
                }

                return string.Empty;
            }
            set
            {
                // The setter requires existing SwDataDefProps and a referenced constraint; the !
                // operator adds no runtime check, so a missing one throws NullReferenceException.
                var limitConfig = defPropOwner.GetSwDataDefProps()!.DataConstrRef.Value;

                if (!physLimits)
                {
                    // The TrySet message text becomes the error for the Min field; a rejected
                    // value leaves the old limit and the refreshed field shows it again.
                    UpdateErrorState(limitConfig.TrySetStrongestInternalMin(value).MessageText, "Min");
                }
                else
                {
                    UpdateErrorState(limitConfig.TrySetStrongestPhysMin(value).MessageText, "Min");
                }

                // Raising the change makes the binding read the model back, showing the accepted
                // value or the old limit if TrySet rejected the input.
                OnPropertyChanged("Min");
            }
        }

        public string Max
        {
            get
            {
                var swData = defPropOwner.GetSwDataDefProps();

                if (swData == null || swData.DataConstrRef.Value == null)
                {
                    return null;
                }

                var constr = swData.DataConstrRef.Value;

                if (physLimits)
                {
                    if (constr.StrongestPhysMax != null)
                    {
                        return constr.StrongestPhysMax.ReadableContent();
                    }
                }
                else if (constr.StrongestInternalMax != null)
                {
                    return constr.StrongestInternalMax.ReadableContent();
                }

                return string.Empty;
            }
            set
            {
                // Same preconditions and error handling as the Min setter, but errors are stored
                // under "Max".
                var limitConfig = defPropOwner.GetSwDataDefProps()!.DataConstrRef.Value;

                if (!physLimits)
                {
                    UpdateErrorState(limitConfig.TrySetStrongestInternalMax(value).MessageText, "Max");
                }
                else
                {
                    UpdateErrorState(limitConfig.TrySetStrongestPhysMax(value).MessageText, "Max");
                }

                OnPropertyChanged("Max");
            }
        }

        public string LabelMin
        {
            get
            {
                if (physLimits)
                {
                    return Properties.Resources.LabelPhysMin;
                }
                else
                {
                    return Properties.Resources.LabelInternalMin;
                }
            }
        }

        public string LabelMax
        {
            get
            {
                if (physLimits)
                {
                    return Properties.Resources.LabelPhysMax;
                }
                else
                {
                    return Properties.Resources.LabelInternalMax;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor only stores its arguments; the model is not read until a property getter
        /// runs.
        /// </summary>
        public MinMaxControlViewModel(IHasSwDataDefProps relatedData, IPropertyViewModel ownerView, bool physLimits)
        {
            defPropOwner = relatedData;
            this.ownerView = ownerView;
            this.physLimits = physLimits;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Commands exist only after their property was first read, so each one is disposed only
        /// when it was created.
        /// </summary>
        public void Dispose()
        {
            if (createDataConstrCommand != null)
            {
                createDataConstrCommand.Dispose();
            }

            if (selectDataConstrCommand != null)
            {
                selectDataConstrCommand.Dispose();
            }

            if (clearDataConstrCommand != null)
            {
                clearDataConstrCommand.Dispose();
            }

            if (propertiesDataConstrCommand != null)
            {
                propertiesDataConstrCommand.Dispose();
            }
        }

        #endregion

        #region Private methods

        private bool CanClearDataConstr(object dummy)
        {
            return !string.IsNullOrEmpty(DataConstr);
        }

        private bool CanCreateDataConstr(object dummy)
        {
            return string.IsNullOrEmpty(DataConstr);
        }

        #endregion

        #region Command methods

        private void SelectDataConstr(object dummy)
        {
            var data = defPropOwner.GetSwDataDefProps() != null ? defPropOwner.GetSwDataDefProps()!.DataConstrRef.Value : null;

            var configuration = new SelectionDialogConfiguration<IDataConstr>
            {
                PreSelectedElements = new IBaseElement[] { data }
            };

            var result = ownerView.DialogManager.ShowSelectionDialog<IDataConstr>(configuration);
            // The result is used as a condition first; only a confirmed dialog with at least one
            // selection changes the reference, and only the first selected element is used.
            if (result && result.GetSelectedElements().Any())
            {
                var selectedDataConstr = (IDataConstr)result.GetSelectedElements().First();

                // CreateOrGetSwDataDefProps creates the props when missing, so selecting also
                // works on an element that had none; the TrySet message becomes the error for
                // DataConstr.
                UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().DataConstrRef.TrySet(selectedDataConstr).MessageText, "DataConstr");
                OnPropertyChanged("LimitEnabled");
                OnPropertyChanged("Min");
                OnPropertyChanged("Max");
            }

            // DataConstr is notified even when the dialog is cancelled, so the field re-reads the
            // model either way.
            OnPropertyChanged("DataConstr");
        }

        private void CreateDataConstr(object dummy)
        {
            // The default name is the owner's short name plus "_DC", e.g. "Speed" gives
            // "Speed_DC", looked up in the owner's package; defPropOwner is assumed to also be an
            // IReferrable.
            var name = (defPropOwner as IReferrable).ShortName.Value + "_DC";

            var element = (defPropOwner as IReferrable).OwningPackage.Elements.FirstOrDefault(x => x.ShortName.Value == name);

            // An existing element with that name is reused only if it is a data constraint; any
            // other element with that name shows an error and leaves the reference unchanged.
            if (element != null)
            {
                var potDataConstr = element as IDataConstr;
                if (potDataConstr != null)
                {
                    defPropOwner.CreateOrGetSwDataDefProps().DataConstrRef.Set(potDataConstr);
                    OnPropertyChanged("DataConstr");
                    OnPropertyChanged("LimitEnabled");
                    OnPropertyChanged("Min");
                    OnPropertyChanged("Max");
                }
                else
                {
                    SoftwareSystemsMessages.DataConstrError(name).Submit().Display();
                }
            }
            else
            {
                // With no element of that name, the helper creates a default constraint for the
                // owner; only DataConstr and LimitEnabled are notified afterwards.
                DataConstrHelper.CreateDefaultDataConstr(defPropOwner);

                OnPropertyChanged("DataConstr");
                OnPropertyChanged("LimitEnabled");
            }
        }

        private void PropertiesDataConstr(object dummy)
        {
            // CreateOrGetSwDataDefProps creates the props if missing, but the dialog opens only
            // when a constraint is referenced.
            var data = defPropOwner.CreateOrGetSwDataDefProps().DataConstrRef.Value;

            if (data != null)
            {
                ownerView.DialogManager.ShowDialog(data, ownerView);
                // Everything is refreshed because the constraint's limits may have been edited in
                // the dialog.
                OnPropertyChanged("");
            }
        }

        private void ClearDataConstr(object dummy)
        {
            // The ! operators rely on props and a reference existing, which the clear command's
            // can-execute check ensures when run through the command.
            var dataConstr = defPropOwner.GetSwDataDefProps()!.DataConstrRef.Value;

            // The reference is cleared whatever the answer; a Yes additionally deletes the
            // constraint element, after it was unlinked.
            var delete = SoftwareSystemsMessages.DeleteDataConstrQuestion(dataConstr).Submit().Display().DialogResult == DialogResultCode.Yes;

            defPropOwner.GetSwDataDefProps()!.DataConstrRef.Clear();

            if (delete)
            {
                dataConstr.Delete();
            }

            // Min and Max errors belonged to the removed constraint, so they are dropped before
            // the refresh.
            ClearErrors();
            OnPropertyChanged("");
        }

        private string LimitToString(ILimitValueVariationPoint limit)
        {
            if (limit == null)
            {
                return string.Empty;
            }
            return limit.ReadableContent();
        }
        
        /// <summary>
        /// Removes the Min and Max error entries and then notifies all properties so the control
        /// drops the error display.
        /// </summary>
        public void ClearErrors()
        {
            DeleteError("Min");
            DeleteError("Max");
            NotifyAllPropertiesChanged();
        }

        private void NotifyAllPropertiesChanged()
        {
            OnPropertyChanged("");
        }
        #endregion
    }
}
