/*
 * Presents one parameter of a port's interface as a grid row, and lets the user view, create,
 * pick, edit or delete the init value of that parameter's receiver com spec. The constructor
 * stores the parameter, wires five relay commands to their execute and can-execute methods, and
 * looks up any existing com spec. The com spec field stays null until CreateComSpec(true) fills
 * it. Handlers raise a property change with an empty name so that bindings re-read every property,
 * including the visibility properties that reuse the can-execute checks. Dispose releases the
 * commands, clears the parameter and then calls the base.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Windows;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// a wrapper for an interface element when the communication of that element is a request of a parameter definition
    /// </summary>
    public class ParameterRequireComSpecRowWrapper : ComSpecRowWrapper
    {
        /// <summary>
        /// The parameter
        /// </summary>
        protected internal IParameterDataPrototype parameter;

        /// <summary>
        /// The COM specifier
        /// </summary>
        internal IParameterRequireComSpec comSpec;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterRequireComSpecRowWrapper" /> class.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="p">The parameter data prototype.</param>
        internal ParameterRequireComSpecRowWrapper(IPortPrototype port, IParameterDataPrototype p, ComSpecGridControlViewModel view) : base(port, view)
        {
            // The parameter must be set before the commands are queried, because every can-execute
            // check and handler reads its type reference.
            this.parameter = p;

            this.NewLocalInitValueCommand = new RelayCommand(this.NewLocalInitValue, this.CanNewLocalInitValue);
            // Uses the same can-execute as the local command, so both creation buttons are enabled
            // under identical conditions.
            this.NewLibraryInitValueCommand = new RelayCommand(this.NewLibraryInitValue, this.CanNewLocalInitValue);
            this.SelectInitValueCommand = new RelayCommand(this.SelectInitValue, this.CanSelectInitValue);
            // Delete and Properties share one check: both need an existing init value on an
            // existing com spec.
            this.DeleteInitValueCommand = new RelayCommand(this.DeleteInitValue, this.CanPropertiesInitValue);
            this.PropertiesInitValueCommand = new RelayCommand(this.PropertiesInitValue, this.CanPropertiesInitValue);

            // When the port has no com spec for this parameter, the field is null; InitValue then
            // returns null and the can-execute checks that test it stay false.
            this.comSpec = port.GetParameterReceiverComSpec(p);
        }

        /// <summary>
        /// The casts rely on the command properties still holding the RelayCommand instances from
        /// the constructor, since their setters are private.
        /// </summary>
        public override void Dispose()
        {
            ((RelayCommand)this.NewLocalInitValueCommand).Dispose();
            ((RelayCommand)this.NewLibraryInitValueCommand).Dispose();
            ((RelayCommand)this.SelectInitValueCommand).Dispose();
            ((RelayCommand)this.DeleteInitValueCommand).Dispose();
            ((RelayCommand)this.PropertiesInitValueCommand).Dispose();
            this.parameter = null;
            base.Dispose();
        }

        internal override void RevalidateAfterSubDialog()
        {
            // A sub-dialog may have changed the model; a com spec that no longer passes CheckThis
            // is dropped, so the row treats it as absent.
            if (this.comSpec != null)
            {
                if (!comSpec.CheckThis())
                {
                    this.comSpec = null;
                }
            }

            // An empty property name signals to WPF bindings that all properties changed, so
            // texts, enabled states and visibilities refresh together.
            this.OnPropertyChanged(string.Empty);
        }

        protected internal override DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable GetInterfaceElement()
        {
            return this.parameter;
        }

        internal override object GetComSpec()
        {
            return this.comSpec;
        }

        /// <summary>
        /// With true, the com spec is created on the port or the existing one is reused. With
        /// false, it is deleted from the model and the field cleared; this branch needs a non-null
        /// com spec.
        /// </summary>
        internal override void CreateComSpec(bool create)
        {
            if (create)
                comSpec = port.CreateOrGetParameterReceiverComSpec(this.parameter);
            else
            {
                comSpec.Delete();
                comSpec = null;
            }
        }

        public bool InitValueEnabled
        {
            get
            {
                return this.ComSpecExists;
            }
        }

        public string InitValue
        {
            get
            {
                if (this.comSpec != null)
                {
                    // Turns the model init value into display text, using the parameter's type
                    // reference to interpret it.
                    return PortPrototypeViewModel.ReadableInitValue(this.comSpec.InitValue.Value, this.parameter.TypeTref.Value);
                }
                else
                {
                    return null;
                }
            }
        }

        public ICommand NewLocalInitValueCommand { get; private set; }

        private void NewLocalInitValue(object obj)
        {
            // Does nothing when the type reference does not resolve to an IAutosarDataType.
            if (this.parameter.TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                // An empty init value is first created for the data type on the com spec's proxy,
                // and the editor then opens on that new value.
                comSpec.GetInitValueProxy().TryCreateForDataType((IAutosarDataType)this.parameter.TypeTref.Value);
                PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), this.parameter.TypeTref.ValueAs<IAutosarDataType>(), (IARElement)port.Owner, this.port, this.parameter, ownerView.OwnerView);

                // Raised whatever EditInitValue returns, unlike the library and properties
                // handlers, which refresh only on a true result.
                OnPropertyChanged(string.Empty);
            }
        }

        private bool CanNewLocalInitValue(object obj)
        {
            // Requires a writable view, an existing com spec, no init value yet, a type that
            // resolves to an IAutosarDataType, and a type whose CheckCanCreateConstant answers
            // True.
            return this.ownerView.IsNotReadOnly
                && GetComSpec() != null
                && this.comSpec.InitValue.Value == null
                && this.parameter.TypeTref.ValueAs<IAutosarDataType>() != null
                && this.parameter.TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() == DomainModel.SoftwareSystemHelper.CanCreateConstantKind.True;
        }

        /// <summary>
        /// Reuses the can-execute check, so the button is collapsed rather than shown disabled.
        /// </summary>
        public System.Windows.Visibility NewLocalInitValueVisible
        {
            get
            {
                if (!this.CanNewLocalInitValue(null))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public ICommand NewLibraryInitValueCommand { get; private set; }

        private void NewLibraryInitValue(object obj)
        {
            // Unlike NewLocalInitValue, no value is created first; the editor opens directly on
            // the proxy.
            if (PortPrototypeViewModel.EditInitValue(this.comSpec.GetInitValueProxy(), this.parameter.TypeTref.ValueAs<IAutosarDataType>(), (IARElement)port.Owner, this.port, this.parameter, this.ownerView.OwnerView))
            {
                this.OnPropertyChanged(string.Empty);
            }
        }

        public ICommand SelectInitValueCommand { get; private set; }

        private bool CanSelectInitValue(object obj)
        {
            // Selection stays allowed when an init value already exists, so a selected value can
            // replace it.
            return this.ownerView.IsNotReadOnly && this.ComSpecExists;
        }

        private void SelectInitValue(object obj)
        {
            if (PortPrototypeViewModel.SelectInitValueForProxy(this.comSpec.GetInitValueProxy(), this.ownerView.OwnerView))
            {
                this.OnPropertyChanged(string.Empty);
            }
        }

        public System.Windows.Visibility SelectInitValueVisible
        {
            get
            {
                // Ignores read-only state, so in a read-only view the button can be visible while
                // its command is disabled.
                if (!this.ComSpecExists)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public ICommand DeleteInitValueCommand { get; private set; }

        private void DeleteInitValue(object obj)
        {
            // Relies on CanPropertiesInitValue having ensured that both the com spec and its init
            // value are non-null.
            this.comSpec.InitValue.Value.DeleteForComfortableAccess();
            OnPropertyChanged(string.Empty);
        }

        public ICommand PropertiesInitValueCommand { get; private set; }

        private bool CanPropertiesInitValue(object obj)
        {
            return this.ownerView.IsNotReadOnly && this.comSpec != null && this.comSpec.InitValue.Value != null;
        }

        private void PropertiesInitValue(object obj)
        {
            if (PortPrototypeViewModel.EditInitValue(this.comSpec.GetInitValueProxy(), this.parameter.TypeTref.ValueAs<IAutosarDataType>(), (IARElement)port.Owner, this.port, this.parameter, this.ownerView.OwnerView))
            {
                // On success every row of the owner view is refreshed, not only this row.
                this.ownerView.RefreshGUIForAllElements();
            }
        }

        public System.Windows.Visibility PropertiesInitValueVisible
        {
            get
            {
                // Collapses when the view is read-only, the com spec is missing or there is no
                // init value to edit.
                if (!this.CanPropertiesInitValue(null))
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

    }

}
