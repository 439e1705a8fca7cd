/*
 * Shows one shared-axis mapping as a row: its parameter's name, data type and category, plus two
 * editable cells for the X and Y input axes. Each cell is a SharedAxisParameterCellViewModel fed
 * with delegates that check, read and write the matching axis on Element, so one cell class serves
 * both axes. A cell's select command opens a single-choice parameter dialog and writes the choice
 * back through its setter; its delete command writes null; both then raise a change of the cell's
 * DisplayName. Cells are created on first read and released in Dispose.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using System;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    internal class SharedAxisMappingWrapper : ElementWrapperBase<ISharedAxisMapping>
    {
        /// <summary>
        /// Null until XInputAxis is first read; the same cell is then reused for the wrapper's
        /// lifetime.
        /// </summary>
        private SharedAxisParameterCellViewModel xInputAxis;
        private SharedAxisParameterCellViewModel yInputAxis;

        /// <summary>
        /// Null when there is no Element or the mapping has no parameter.
        /// </summary>
        private ParameterInstance? ParameterInstance => this.Element?.Parameter;

        [WrapperProperty]
        public string ShortName => ParameterInstanceToString(ParameterInstance);

        [WrapperProperty]
        public string DataType
        {
            get
            {
                // The null-conditional chain yields null when the instance, its parameter or its
                // type reference is missing.
                return ParameterInstance?.Parameter?.TypeTref.Value?.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string Category
        {
            get
            {
                return ParameterInstance?.Parameter?.TypeTref.Value?.Category.Value;
            }
        }

        [WrapperProperty(Header = "X Input Axis")]
        public IORPropertyDescriptorViewModel XInputAxis
        {
            get
            {
                // The delegates re-read Element each time they run, so a null Element gives not
                // editable, no value and an ignored write. The dialog view model must implement
                // IPropertyViewModel of ISwcInternalBehavior, or this cast throws.
                return xInputAxis ?? (xInputAxis = new SharedAxisParameterCellViewModel()
                {
                    CanEditAxisParameter = () => Element?.CanEditSharedXAxisParameter ?? false,
                    GetAxisParameter = () => Element?.SharedXAxisParameter,
                    SetAxisParameter = (value) => { if (Element != null) Element.SharedXAxisParameter = value; },
                    DialogManager = DialogViewModel.DialogManager,
                    InternalBehavior = ((IPropertyViewModel<ISwcInternalBehavior>)DialogViewModel).Element,
                    DialogViewModel = this.DialogViewModel,
                });
            }
        }

        [WrapperProperty(Header = "Y Input Axis")]
        public IORPropertyDescriptorViewModel YInputAxis
        {
            get
            {
                return yInputAxis ?? (yInputAxis = new SharedAxisParameterCellViewModel()
                {
                    CanEditAxisParameter = () => Element?.CanEditSharedYAxisParameter ?? false,
                    GetAxisParameter = () => Element?.SharedYAxisParameter,
                    SetAxisParameter = (value) => { if (Element != null) Element.SharedYAxisParameter = value; },
                    DialogManager = DialogViewModel.DialogManager,
                    InternalBehavior = ((IPropertyViewModel<ISwcInternalBehavior>)DialogViewModel).Element,
                    DialogViewModel = this.DialogViewModel,
                });
            }
        }

        /// <summary>
        /// Cells never read stay null, hence the null-conditional disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            xInputAxis?.Dispose();
            yInputAxis?.Dispose();
        }

        /// <summary>
        /// Gives null when there is no instance or IsInvalid reports it invalid; otherwise the
        /// parameter name, prefixed by the port name when a port is set. Port P1 with parameter
        /// Gain gives "P1.Gain"; no port gives "Gain".
        /// </summary>
        internal static string ParameterInstanceToString(ParameterInstance? instance)
        {
            if (instance.HasValue && instance.Value.IsInvalid() == false)
            {
                if (instance.Value.Port == null)
                {
                    return ParameterToString(instance.Value.Parameter);
                }
                else
                {
                    return instance.Value.Port.ShortName.Value + "." + ParameterToString(instance.Value.Parameter);
                }
            }
            else
            {
                return null;
            }
        }

        internal static string ParameterToString(IParameterDataPrototype parameter)
        {
            // A missing parameter yields a visible marker rather than null, so a port-qualified
            // name still reads, for example "P1.~MissingParameter~".
            return parameter?.ShortName.Value ?? "~MissingParameter~";
        }

    }

    /// <summary>
    /// One axis cell whose behaviour comes entirely from the three delegates, so the same class
    /// edits either the X or the Y axis.
    /// </summary>
    internal class SharedAxisParameterCellViewModel : NotifyPropertyChanged, IORPropertyDescriptorViewModel
    {
        public Func<bool> CanEditAxisParameter { get; set; }
        public Func<ParameterInstance?> GetAxisParameter { get; set; }
        public Action<ParameterInstance?> SetAxisParameter { get; set; }

        internal IDialogManagerPropertyDialogs DialogManager { get; set; }
        internal ISwcInternalBehavior InternalBehavior { get; set; }
        internal IBaseViewModel DialogViewModel { get; set; }

        [WrapperProperty]
        public string DisplayName
        {
            get
            {
                return SharedAxisMappingWrapper.ParameterInstanceToString(GetAxisParameter());
            }
        }

        private RelayCommand selectCommand;
        public ICommand SelectCommand
        {
            get
            {
                // Created on first read; RelayCommand queries CanSelect to enable the command.
                return selectCommand ?? (selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        private bool CanSelect(object obj)
        {
            // Disabled when the dialog is read-only or when the editability delegate is missing,
            // as after Dispose, or reports false.
            return !(DialogViewModel.IsReadOnly) && (CanEditAxisParameter?.Invoke() ?? false);
        }

        private void Select(object obj)
        {
            // The current axis value is passed so the dialog can start from it.
            var dialog = new ComAxisParameterSelectionDialog(this.InternalBehavior, GetAxisParameter());

            var config = new torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.SelectionDialogConfiguration();
            config.SelectionMode = SelectionMode.Single;
            config.ShowPropertyView = true;

            // The result is compared with true so a cancelled or undecided dialog changes nothing.
            if (DialogManager.ShowSelectionDialog(dialog, config) == true)
            {
                ParameterInstance? selectedProperties = dialog.GetSelectedParameterInstance();
                this.SetAxisParameter(selectedProperties);
                // DisplayName is computed from the getter, so the view learns of the new value
                // only through this notification.
                OnPropertyChanged(nameof(DisplayName));
            }

        }

        private RelayCommand deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        private bool CanDelete(object obj)
        {
            // Deleting is offered only while an axis parameter is set; after Dispose the null
            // delegate makes the whole expression false.
            return !(DialogViewModel.IsReadOnly) && (GetAxisParameter?.Invoke().HasValue ?? false);
        }

        private void Delete(object obj)
        {
            // Writing null clears the axis, and the notification refreshes the shown name to null.
            this.SetAxisParameter(null);
            OnPropertyChanged(nameof(DisplayName));
        }

        /// <summary>
        /// The cell offers no properties, add-new, info or warning affordances, so these members
        /// return null or false.
        /// </summary>
        public ICommand PropertiesCommand => null;

        public bool ShowPropertiesButton => false;

        public ICommand AddNewCommand => null;

        public bool ShowInfoIcon => false;

        public string InfoToolTip => null;

        public bool ShowWarningIcon => false;

        public string WarningToolTip => null;

        /// <summary>
        /// Dropping the delegates releases their captured wrapper and model references; afterwards
        /// both commands report they cannot run.
        /// </summary>
        public void Dispose()
        {
            CanEditAxisParameter = null;
            GetAxisParameter = null;
            SetAxisParameter = null;
        }
    }
}
