/*
 * Edits a port-defined argument value in a property dialog. It offers a type-reference selector
 * limited to VALUE implementation data types, a readable InitValue text, and five commands that
 * create, edit, select, create as library value or delete the constant value behind the element's
 * value proxy. Each command that changes the value raises a change for InitValue so the view
 * re-reads it. Changing the type reference does the same, and deleting the type reference also
 * deletes the current value. BeforeClosingDialog releases the selector's handlers and every
 * command that was created.
 */
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using System.Windows.Input;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.PortAPIOptionSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CommonStructure.ImplementationDataType;


namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    [EntityType(typeof(IPortDefinedArgumentValue))]
    [License(LicenseType.Classic)]
    public class PortDefinedArgumentValueViewModel :
        GeneralEntityPropertyViewModel<IPortDefinedArgumentValue, PortDefinedArgumentValueView>
    {
        /// <summary>
        /// Stays null until TypeTref is first read, and its event handlers live from then until
        /// BeforeClosingDialog.
        /// </summary>
        private ORPropertyDescriptorViewModel<IImplementationDataType> typeTref;
        private RelayCommand newInitValueCommand;
        private RelayCommand deleteInitValueCommand;
        private RelayCommand propertiesInitValueCommand;
        private RelayCommand selectInitValueCommand;
        private RelayCommand newLibraryInitValueCommand;

        public PortDefinedArgumentValueViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2070;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        public ORPropertyDescriptorViewModel<IImplementationDataType> TypeTref
        {
            get
            {
                if (this.typeTref == null)
                {
                    // Bound to the element's ValueTypeTref, with IsValueOrValueRef as the filter
                    // for which implementation data types may be chosen; the handlers added here
                    // are removed in BeforeClosingDialog.
                    this.typeTref = new ORPropertyDescriptorViewModel<IImplementationDataType>(this.Element.ValueTypeTref, this, "TypeTref", IsValueOrValueRef, null);
                    this.typeTref.SelectedElementChanged += this.TypeTrefOnSelectedElementChanged;
                    this.typeTref.ElementDeleted += this.TypeTrefOnElementDeleted;
                }

                return this.typeTref;
            }
        }

        /// <summary>
        /// Computed on every read from the current value and type reference, so it is only as fresh
        /// as the last OnPropertyChanged(nameof(InitValue)) call.
        /// </summary>
        public string InitValue
            => PortPrototypeViewModel.ReadableInitValue(this.Element.Value.Value, this.Element.ValueTypeTref.Value);

        /// <summary>
        /// Accepts a VALUE type, or a TYPE_REFERENCE whose resolved target exists and is VALUE, and
        /// rejects every other category. Only one hop is followed: a TYPE_REFERENCE resolving to
        /// another TYPE_REFERENCE, or to null, gives false.
        /// </summary>
        private static bool IsValueOrValueRef(IImplementationDataType obj)
        {
            if (obj.Category.Value == "VALUE")
            {
                return true;
            }

            if (obj.Category.Value == "TYPE_REFERENCE")
            {
                var pd = obj.ResolveReference();
                return pd != null && pd.Category.Value == "VALUE";
            }

            return false;
        }

        private void TypeTrefOnSelectedElementChanged()
            => this.OnPropertyChanged(nameof(this.InitValue));

        /// <summary>
        /// With the type gone the value has nothing to be checked against, so it is removed as
        /// well; DeleteInitValue does nothing if there is no value.
        /// </summary>
        private void TypeTrefOnElementDeleted()
        {
            this.OnPropertyChanged(nameof(this.InitValue));
            this.DeleteInitValue(null);
        }

        public ICommand NewInitValueCommand => this.newInitValueCommand
            ?? (this.newInitValueCommand = new RelayCommand(this.NewInitValue, this.CanNewInitValue));

        /// <summary>
        /// Enabled only while no value exists, a type is set and that type reports a constant can
        /// be created for it.
        /// </summary>
        private bool CanNewInitValue(object obj)
            => this.Element.Value.Value == null &&
               this.Element.ValueTypeTref.Value != null &&
               this.Element.ValueTypeTref.Value.CheckCanCreateConstant() == CanCreateConstantKind.True;

        private void NewInitValue(object obj)
        {
            // The dialog opens only if the type is an IAutosarDataType and the proxy managed to
            // create a value for it; otherwise nothing changes and no notification is raised.
            if (this.Element.ValueTypeTref.ValueAs<IAutosarDataType>() != null &&
                this.Element.GetValueProxy().TryCreateForDataType(this.Element.ValueTypeTref.Value))
            {
                this.DialogManager.ShowDialog(this.Element.GetValueProxy(), this);
                this.OnPropertyChanged(nameof(this.InitValue));
            }
        }

        private void PropertiesInitValue(object obj)
        {
            // The casts assume the element's owner is a port API option and the element sits three
            // owner levels below an IARElement; any other nesting throws InvalidCastException
            // here.
            if (PortPrototypeViewModel.EditInitValue(
                    this.Element.GetValueProxy(),
                    this.Element.ValueTypeTref.ValueAs<IAutosarDataType>(),
                    (IARElement)this.Element.Owner.Owner.Owner,
                    ((IPortAPIOption)this.Element.Owner).PortRef.Value,
                    null,
                    this))
            {
                this.OnPropertyChanged(nameof(this.InitValue));
            }
        }

        /// <summary>
        /// Uses CanDeleteInitValue as its guard, so editing is enabled exactly when a value exists.
        /// </summary>
        public ICommand PropertiesInitValueCommand => this.propertiesInitValueCommand
            ?? (this.propertiesInitValueCommand =
                new RelayCommand(this.PropertiesInitValue, this.CanDeleteInitValue));

        public ICommand DeleteInitValueCommand => this.deleteInitValueCommand
            ?? (this.deleteInitValueCommand = new RelayCommand(this.DeleteInitValue, this.CanDeleteInitValue));

        private bool CanDeleteInitValue(object obj) => this.Element != null && this.Element.Value.Value != null;

        private void DeleteInitValue(object obj)
        {
            // The notification is raised only when the delete call reports success.
            if (this.Element.Value.Value != null && ((IBaseElement)this.Element.Value.Value).DeleteForComfortableAccess())
            {
                this.OnPropertyChanged(nameof(this.InitValue));
            }
        }

        public ICommand SelectInitValueCommand => this.selectInitValueCommand
            ?? (this.selectInitValueCommand = new RelayCommand(this.SelectInitValue, this.CanSelectInitValue));

        /// <summary>
        /// Unlike the New commands, this does not require the value to be empty, so it stays
        /// enabled when a value is already set.
        /// </summary>
        private bool CanSelectInitValue(object obj) => this.Element.Value != null && this.Element.ValueTypeTref.Value != null;

        private void SelectInitValue(object obj)
        {
            if (PortPrototypeViewModel.SelectInitValueForProxy(this.Element.GetValueProxy(), this))
            {
                this.OnPropertyChanged(nameof(this.InitValue));
            }
        }

        public ICommand NewLibraryInitValueCommand => this.newLibraryInitValueCommand
            ?? (this.newLibraryInitValueCommand = new RelayCommand(this.NewLibraryInitValue, this.CanNewLibraryInitValue));

        /// <summary>
        /// Same guard as CanNewInitValue, so both create commands are enabled and disabled
        /// together.
        /// </summary>
        private bool CanNewLibraryInitValue(object obj)
            => this.Element.Value.Value == null &&
               this.Element.ValueTypeTref.Value != null &&
               this.Element.ValueTypeTref.Value.CheckCanCreateConstant() == CanCreateConstantKind.True;

        private void NewLibraryInitValue(object obj)
        {
            // Calls the private EditInitValue below rather than the PortPrototypeViewModel one,
            // passing this dialog's manager and null for the data element.
            if (EditInitValue(
                    this.Element.GetValueProxy(),
                    this.Element.ValueTypeTref.Value,
                    (IARElement)this.Element.Owner.Owner.Owner,
                    ((IPortAPIOption)this.Element.Owner).PortRef.Value,
                    null,
                    this.DialogManager,
                    this))
            {
                this.OnPropertyChanged(nameof(this.InitValue));
            }
        }

        public override void BeforeClosingDialog()
        {
            // Null when TypeTref was never read, in which case there is nothing to release.
            if (this.typeTref != null)
            {
                this.typeTref.Dispose();
                this.typeTref.SelectedElementChanged -= this.TypeTrefOnSelectedElementChanged;
                this.typeTref.ElementDeleted -= this.TypeTrefOnElementDeleted;
            }

            // Commands are created on first access, so any of them may still be null here.
            this.newInitValueCommand?.Dispose();
            this.deleteInitValueCommand?.Dispose();
            this.propertiesInitValueCommand?.Dispose();
            this.selectInitValueCommand?.Dispose();
            this.newLibraryInitValueCommand?.Dispose();
            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            // An empty property name tells bindings that all properties changed, so every field
            // refreshes after a tab switch.
            this.OnPropertyChanged(string.Empty);
            base.OnSelectedTabChange();
        }

        /// <summary>
        /// Ensures the proxy holds a value, follows a data prototype reference to its target,
        /// optionally offers to rebuild an incompatible value, and then shows the value's dialog.
        /// It returns false only when resolving the reference leaves no proxy.
        /// </summary>
        private static bool EditInitValue(IConstantValueHelper proxy, IAutosarDataType dataType, IARElement arElement, IPortPrototype port, IIdentifiable dataElement, IDialogManagerDialogs dialogManager, IBaseViewModel viewModel)
        {
            // With no value yet, a global value is created for the given type, element and port;
            // the later checks still run if this creation fails.
            if (proxy.GetPattern() == ConstantValuePattern.NullRef)
            {
                proxy.TryCreateGlobal(dataType, arElement, port, dataElement);
            }

            // A reference to a variable data prototype is swapped for the resolved target, which
            // may be null and then leads to the false return.
            if (proxy.GetPattern() == ConstantValuePattern.VariableDataPrototypeIRef)
            {
                proxy = proxy.ResolveReference();
            }

            if (proxy != null)
            {
                // The one call in this class passes null for dataElement, so the compatibility
                // prompt is skipped there. For other callers, the user is asked before the value
                // is rebuilt for the type.
                if (dataElement != null && dataType.CheckCanCreateConstant() == CanCreateConstantKind.True)
                {
                    if (proxy.GetPattern() == ConstantValuePattern.NullRef ||
                        !proxy.CheckCompatibilityToDataType(dataType))
                    {
                        if (SoftwareSystemsMessages.AskUpdateInitValueMessage().Submit().Display().DialogResult ==
                            DialogResultCode.Yes)
                        {
                            proxy.TryCreateForDataType(dataType);
                        }
                    }
                }

                // CommitDialog is set to true only when ShowDialog returns true; a false or null
                // result sets it to false before the using block disposes the dialog.
                using (var dialog = proxy.ThisValue().OpenDialog())
                {
                    if (dialogManager.ShowDialog(proxy, viewModel) == true)
                    {
                        dialog.CommitDialog = true;
                    }
                    else
                    {
                        dialog.CommitDialog = false;
                    }
                }

                // True whenever a proxy remained, even if the user cancelled, so callers raise the
                // InitValue change in both cases.
                return true;
            }

            return false;
        }
    }
}
