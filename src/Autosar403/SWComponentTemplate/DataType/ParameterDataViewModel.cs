using System;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    /// <summary>
    /// Code behind file for ParameterData control.
    /// </summary>
    [EntityType(typeof(IParameterDataPrototype))]
    [License(torneTec.SystemDesk.Components.LicenseType.NONE)]
    public class ParameterDataViewModel : NamedEntityPropertyViewModel<IParameterDataPrototype, ParameterDataView>
    {
        private ORPropertyDescriptorViewModel<ITypeTref> typeRef;
        private RelayCommand newInitValueCommand;
        private RelayCommand newLocalInitValueCommand;
        private RelayCommand propertiesInitValueCommand;
        private RelayCommand deleteInitValueCommand;
        private RelayCommand selectInitValueCommand;
        private RelayCommand newTypeTrefValueCommand;
        private RelayCommand deleteTypeTrefValueCommand;

        /// <summary>
        /// Gets the dialog view model of the SwDataDefProps groupbox
        /// </summary>
        public SwDataDefPropsControlViewModel SwDataDefPropsViewModel { get; private set; }

        /// <summary>
        /// Gets the available implementation data categories
        /// </summary>
        public object Categories
        {
            get { return ApplicationDataTypeInfo.ValidPrimitiveCategories; }
        }

        /// <summary>
        /// Gets or sets the selected implementation data category
        /// </summary>
        public string SelectedCategory
        {
            get
            {
                // Reads Category.Value with no null check, so Element.Category must already exist
                // when the view binds this property.
                return Element.Category.Value;
            }

            set
            {
                // The category goes to the element first and then to the SwDataDefProps group box,
                // so both stay on the same value; an empty property name then refreshes every
                // binding, because the category can change what other fields show.
                Element.TrySetCategory(value);
                this.SwDataDefPropsViewModel.Category = value;
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets the property InitValue
        /// </summary>
        public string InitValue
        {
            get
            {
                // The text is built again from the current init value and type on each read, so
                // callers must raise "InitValue" after the type or the value changes.
                return Components.PortPrototype.PortPrototypeViewModel.ReadableInitValue(Element.InitValue.Value, Element.TypeTref.ValueAs<IAutosarDataType>());
            }
        }

        /// <summary>
        /// Gets the view model of the TypeTref reference
        /// </summary>
        public ORPropertyDescriptorViewModel<ITypeTref> TypeTref
        {
            get
            {
                if (this.typeRef == null)
                {
                    // Built on first access and then reused, so the reference control's select and
                    // delete actions always run this dialog's commands; BeforeClosingDialog
                    // disposes it only if it was ever created.
                    this.typeRef = new ORPropertyDescriptorViewModel<ITypeTref>(this.Element.TypeTref, this, "TypeTref", null, null);
                    this.typeRef.SelectCommand = this.NewTypeTrefValueCommand;
                    this.typeRef.DeleteCommand = this.DeleteTypeTrefValueCommand;
                }

                return this.typeRef;
            }
        }


        /// <summary>
        /// Policies offered for parameters of a parameter interface and for constant memories of an
        /// internal behavior; all other owners get the longer list below.
        /// </summary>
        private SwImplPolicyEnum[] swImplParameter = { SwImplPolicyEnum.Const, SwImplPolicyEnum.ConstVolatile };
        private SwImplPolicyEnum[] swImplForStandard = { SwImplPolicyEnum.Const, SwImplPolicyEnum.ConstVolatile, SwImplPolicyEnum.QConst, SwImplPolicyEnum.QConstVolatile };

        /// <summary>
        /// Gets or sets the swImplPolicy value
        /// </summary>
        public SwImplPolicyEnum SwImplPolicy
        {
            get
            {
                // Reading does not create SwDataDefProps; with none present the enum default is
                // shown, and the props are only created when a value is set.
                var props = Element.GetSwDataDefProps();
                return props == null ? default(SwImplPolicyEnum) : props.SwImplPolicy.Value;
            }

            set
            {
                // CreateOrGetSwDataDefProps may add the props object even when TrySetSwImplPolicy
                // then refuses the value; the change is reported only when the set succeeds.
                if (Element.CreateOrGetSwDataDefProps().TrySetSwImplPolicy(value))
                {
                    OnPropertyChanged("SwImplPolicy");
                }
            }
        }

        /// <summary>
        /// Gets a list of possible policies
        /// </summary>
        public SwImplPolicyEnum[] SwImplPolicies
        {
            get
            {
                // Order matters only for speed: both special cases return the same short list, and
                // anything else falls through to the standard list.
                if (this.Element.Owner is IParameterInterface)
                {
                    return swImplParameter;
                }

                // The owner test alone is not enough, because an internal behavior can hold this
                // prototype in another collection than ConstantMemorys, which then gets the
                // standard list.
                if (this.Element.Owner is ISwcInternalBehavior sib && sib.ConstantMemorys.Contains(this.Element))
                {
                    return swImplParameter;
                }

                return swImplForStandard;
            }
        }

        /// <summary>
        /// Returns Visibility of InitValue panel
        /// Collapsed if not contained in parameter interface (initValue setting not supported)
        /// </summary>
        public System.Windows.Visibility InitValueVisibility
        {
            get
            {
                // Only port interface owners hide the init value panel; every other owner,
                // parameter interfaces included, shows it.
                if (this.Element.Owner is IPortInterface)
                {
                    return System.Windows.Visibility.Collapsed;
                }
                else
                {
                    return System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Gets a command depending to the button new TypeTrefValue
        /// </summary>
        public System.Windows.Input.ICommand NewTypeTrefValueCommand
        {
            get
            {
                if (this.newTypeTrefValueCommand == null)
                {
                    this.newTypeTrefValueCommand = new RelayCommand(this.NewTypeTRefValue, this.CanNewTypeTRefValue);
                }

                return this.newTypeTrefValueCommand;
            }
        }

        /// <summary>
        /// Gets a command depending to the button InitValue Properties
        /// </summary>
        public System.Windows.Input.ICommand NewInitValueCommand
        {
            get
            {
                if (this.newInitValueCommand == null)
                {
                    this.newInitValueCommand = new RelayCommand(this.NewInitValue, this.CanNewInitValue);
                }

                return this.newInitValueCommand;
            }
        }

        /// <summary>
        /// Gets a command depending to the button InitValue New
        /// </summary>
        public System.Windows.Input.ICommand NewLocalInitValueCommand
        {
            get
            {
                if (this.newLocalInitValueCommand == null)
                {
                    this.newLocalInitValueCommand = new RelayCommand(this.NewLocalInitValue, this.CanNewInitValue);
                }

                return this.newLocalInitValueCommand;
            }
        }

        /// <summary>
        /// Gets a command depending to the button InitValue Properties
        /// </summary>
        public System.Windows.Input.ICommand PropertiesInitValueCommand
        {
            get
            {
                if (this.propertiesInitValueCommand == null)
                {
                    // Runs the same context dialog as NewInitValueCommand, but it is enabled when
                    // an init value exists, while the New command needs none to exist.
                    this.propertiesInitValueCommand = new RelayCommand(this.NewInitValue, this.CanInitValueProperties);
                }

                return this.propertiesInitValueCommand;
            }
        }

        /// <summary>
        /// Checks if PropertiesinitValue Button can be used
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        /// <returns>used from command</returns>
        private bool CanInitValueProperties(object obj)
        {
            // Returns true only for patterns not listed here; application, empty, boolean,
            // numerical and record patterns all keep the Properties button disabled.
            switch (this.Element.GetInitValueProxy().ResolveReference().GetPattern())
            {
                case ConstantValuePattern.Application:
                case ConstantValuePattern.None:
                    return false;

                case ConstantValuePattern.BooleanLiteral:
                case ConstantValuePattern.NumericalLiteral:
                case ConstantValuePattern.RecordConstant:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a command depending to the button DeleteTypeTRefValue
        /// </summary>
        public System.Windows.Input.ICommand DeleteTypeTrefValueCommand
        {
            get
            {
                if (this.deleteTypeTrefValueCommand == null)
                {
                    this.deleteTypeTrefValueCommand = new RelayCommand(this.DeleteTypeTRefValue, this.CanDeleteTypeTRefValue);
                }

                return this.deleteTypeTrefValueCommand;
            }
        }

        /// <summary>
        /// Gets a command depending to the button DeleteinitValue
        /// </summary>
        public System.Windows.Input.ICommand DeleteInitValueCommand
        {
            get
            {
                if (this.deleteInitValueCommand == null)
                {
                    this.deleteInitValueCommand = new RelayCommand(this.DeleteInitValue, this.CanDeleteInitValue);
                }

                return this.deleteInitValueCommand;
            }
        }

        /// <summary>
        /// Executes opening the editor of initValue (context sensitive dialog) 
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        private void NewInitValue(object obj)
        {
            // The owner's owner is cast to IARElement with no check, so this dialog assumes a
            // two-level owner chain whose outer element is an IARElement.
            if (PortPrototypeViewModel.EditInitValue(this.Element.GetInitValueProxy(), this.Element.TypeTref.ValueAs<IAutosarDataType>(), (IARElement)this.Element.Owner.Owner, null, this.Element, this))
            {
                OnPropertyChanged("InitValue");
            }
        }

        /// <summary>
        /// Executes opening the initializer editor (base dialog)
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        private void NewLocalInitValue(object obj)
        {
            // Without a data type no initializer can be built, so the command does nothing.
            if (this.Element.TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                // The dialog opens only after the proxy has made an initializer for the current
                // type; if creation fails, nothing is shown and nothing is refreshed.
                if (this.Element.GetInitValueProxy().TryCreateForDataType((IAutosarDataType)this.Element.TypeTref.Value))
                {
                    this.DialogManager.ShowDialog(this.Element.GetInitValueProxy(), this);
                    // Raised after ShowDialog returns whatever the dialog's result, since the
                    // initializer now exists even if the dialog was cancelled.
                    OnPropertyChanged("InitValue");
                }
            }
        }

        /// <summary>
        /// Executes the new TypeTrefValue
        /// </summary>
        /// <param name="obj">parameter that the command provides</param>
        private void NewTypeTRefValue(object obj)
        {
            var config = new SelectionDialogConfiguration<ITypeTref>();
            config.PreSelectedElements = new[] { this.Element.TypeTref.Value };
            // Restricts the choice to classic data types; null entries are filtered out so the
            // cast in the filter never sees them.
            config.ElementFilter = type => SelectionFilterTimingEvent(type, this.Element);
            var result = this.DialogManager.ShowSelectionDialog<ITypeTref>(config);
            if (result)
            {
                foreach (var element in result.GetSelectedElements())
                {
                    if (element is ITypeTref typeT)
                    {
                        // CheckSet is reported to the error state before Set runs, so the message
                        // reflects the value being applied; Set is called even when the check
                        // reports a problem.
                        this.UpdateErrorState(this.Element.TypeTref.CheckSet(typeT), nameof(this.Element.TypeTref));
                        this.Element.TypeTref.Set(typeT);
                    }
                }

                // The init value text depends on the type, so both properties are refreshed
                // together.
                OnPropertyChanged("TypeTref");
                OnPropertyChanged("InitValue");
            }
        }

        internal static bool SelectionFilterTimingEvent(ITypeTref type, IBaseElement ownerElement)
        {
            if (type is null)
            {
                return false;
            }

            // The cast assumes every ITypeTref candidate is an IAutosarDataType; ownerElement does
            // not affect the result.
            return ((IAutosarDataType)type).IsClassicDataType;
        }

        /// <summary>
        /// Checks if the NewInitValue Button can be pushed
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        /// <returns>used from command</returns>
        private bool CanNewInitValue(object obj)
        {
            // A new init value is allowed only when none exists, a data type is set, and that type
            // reports a constant can be created for it.
            return this.Element.InitValue.Value == null && this.Element.TypeTref.ValueAs<IAutosarDataType>() != null && this.Element.TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() == CanCreateConstantKind.Yes;
        }

        private bool CanNewTypeTRefValue(object obj)
        {
            return true;
        }

        /// <summary>
        /// Executes the DeleteInitValue
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        private void DeleteInitValue(object obj)
        {
            if (this.Element.InitValue.Value != null)
            {
                // Refreshes only when the delete succeeds, so a refused delete leaves the shown
                // value as it was.
                if ((this.Element.InitValue.Value).DeleteForComfortableAccess())
                {
                    OnPropertyChanged("InitValue");
                }
            }
        }

        /// <summary>
        /// Executes the DeleteTypeTrefValue
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        private void DeleteTypeTRefValue(object obj)
        {
            if (this.Element.TypeTref.Value != null)
            {
                // The result of TryClear goes to the error state, and both properties are
                // refreshed even when the clear fails.
                this.UpdateErrorState(this.Element.TypeTref.TryClear(), nameof(this.Element.TypeTref));
                OnPropertyChanged("TypeTref");
                OnPropertyChanged("InitValue");
            }
        }

        /// <summary>
        /// Checks if the Delete Button can be pushed
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        /// <returns>used from command</returns>
        private bool CanDeleteInitValue(object obj)
        {
            return (this.Element.InitValue.Value != null);
        }

        /// <summary>
        /// Checks if the DelteTypeTRefValue Button can be pushed
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        /// <returns>used from command</returns>
        private bool CanDeleteTypeTRefValue(object obj)
        {
            return (this.Element.TypeTref.Value != null);
        }

        /// <summary>
        /// Gets a command depending to the button SelectInitValue
        /// </summary>
        public System.Windows.Input.ICommand SelectInitValueCommand
        {
            get
            {
                if (this.selectInitValueCommand == null)
                {
                    this.selectInitValueCommand = new RelayCommand(this.SelectInitValue, this.CanSelectInitValue);
                }

                return this.selectInitValueCommand;
            }
        }

        /// <summary>
        /// Checks if the SelectInitValue Button can be pushed
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        /// <returns>used from command</returns>
        private bool CanSelectInitValue(object obj)
        {
            // Unlike New, selecting does not require a data type or an empty init value, only that
            // the element is writeable.
            return this.Element.CheckIsWriteable();
        }

        /// <summary>
        /// Executes SelectInitValue
        /// </summary>
        /// <param name="obj">Dummy param not used</param>
        private void SelectInitValue(object obj)
        {
            if (PortPrototypeViewModel.SelectInitValueForProxy(this.Element.GetInitValueProxy(), this))
            {
                OnPropertyChanged("InitValue");
            }
        }

        /// <summary>
        /// Called from dummy dialog before ParameterDataPrototype is connected
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();

            // Subscribes to entity property changes on opening; BeforeClosingDialog passes true to
            // the same method to undo it.
            AddEntityPropertyChangedEvent(false);

            // Created here, not in the constructor, and started from the element's current
            // category so the group box matches SelectedCategory.
            this.SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(Element, this);
            this.SwDataDefPropsViewModel.Category = SelectedCategory;
        }

        public override void BeforeClosingDialog()
        {
            // Unsubscribes first, so disposal and later entity changes during close no longer
            // reach this view model.
            AddEntityPropertyChangedEvent(true);

            if (this.typeRef != null)
            {
                this.typeRef.Dispose();
            }

            if (this.newInitValueCommand != null)
            {
                this.newInitValueCommand.Dispose();
            }

            if (this.newLocalInitValueCommand != null)
            {
                this.newLocalInitValueCommand.Dispose();
            }

            if (this.deleteInitValueCommand != null)
            {
                this.deleteInitValueCommand.Dispose();
            }

            if (this.propertiesInitValueCommand != null)
            {
                this.propertiesInitValueCommand.Dispose();
            }

            if (this.newTypeTrefValueCommand != null)
            {
                this.newTypeTrefValueCommand.Dispose();
            }

            if (this.deleteTypeTrefValueCommand != null)
            {
                this.deleteTypeTrefValueCommand.Dispose();
            }

            if (this.selectInitValueCommand != null)
            {
                this.selectInitValueCommand.Dispose();
            }

            if (this.SwDataDefPropsViewModel != null)
            {
                this.SwDataDefPropsViewModel.Dispose();
            }

            // Cleared after dispose, so the null checks in OnSelectedTabChange and
            // OnOkButtonClicked skip the disposed group box.
            this.SwDataDefPropsViewModel = null;

            // The base runs last, after this class has released its own resources.
            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Called from dummy dialog when a different tab is selected
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();
            // Refreshes every binding, since values may have changed while another tab was active.
            OnPropertyChanged(string.Empty);
            if (this.SwDataDefPropsViewModel != null)
            {
                this.SwDataDefPropsViewModel.OnSelectedTabChange();
            }
        }

        /// <summary>
        /// Called when the user clicks the Ok button
        /// </summary>
        protected override void OnOkButtonClicked()
        {
            if (this.SwDataDefPropsViewModel != null)
            {
                // Errors in the group box are cleared and its bindings refreshed before the base
                // OK handling runs, so stale errors are not shown during that handling.
                this.SwDataDefPropsViewModel.DeleteError(null);
                this.SwDataDefPropsViewModel.OnPropertyChanged(string.Empty);
            }

            base.OnOkButtonClicked();
        }
    }
}
