/*
 * Backs one row of the com spec grid for a single persistency data element on a port, showing and
 * editing the init value held by that element's com spec. The element is fixed at construction,
 * while subclasses supply, create and clear the com spec and say where its init value lives
 * through InitValueSpecification. Each button is a RelayCommand built on first read and paired
 * with a Visibility property that uses the same rule. Commands that change the model raise
 * OnPropertyChanged with an empty name, so every binding of the row is read again. Dispose
 * releases the commands before the base.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal abstract class AdaptivePersistencyDataComSpecRowWrapper
        : ComSpecRowWrapper
    {
        /// <summary>
        /// Set once by the constructor; GetInterfaceElement returns it, and its TypeTref gives the
        /// data type used to format, create and check init values.
        /// </summary>
        protected IPersistencyDataElement DataElement
        {
            get;
            set;
        }

        /// <summary>
        /// Null while no com spec exists for the element; subclasses look it up, create it and
        /// clear it, and most members below test it for null before use.
        /// </summary>
        protected IPersistencyDataComSpec ComSpec
        {
            get;
            set;
        }

        #region Constructor
        /// <summary>
        /// Only the element is stored here; ComSpec stays null until the subclass constructor looks
        /// it up for this port and element.
        /// </summary>
        protected AdaptivePersistencyDataComSpecRowWrapper(
            IPortPrototype port,
            IPersistencyDataElement dataElement,
            ComSpecGridControlViewModel view)
            : base(port, view)
        {
            this.DataElement = dataElement;
        }
        #endregion Constructor

        #region Interface and abstract methods implementation
        protected internal override IIdentifiable GetInterfaceElement()
        {
            return this.DataElement;
        }

        internal override object GetComSpec()
        {
            return this.ComSpec;
        }

        /// <summary>
        /// Subclasses return the init value of their concrete com spec, or null when there is no
        /// com spec or no init value; the null case decides whether New or Edit and Delete are
        /// offered.
        /// </summary>
        protected abstract IValueSpecification InitValueSpecification
        {
            get;
        }
        #endregion Interface and abstract methods implementation

        public bool InitValueEnabled
        {
            get
            {
                return this.ComSpecExists;
            }
        }

        /// <summary>
        /// With no com spec the cell shows nothing; otherwise ReadableInitValue turns the spec into
        /// text using the element's referenced type.
        /// </summary>
        public string InitValue
        {
            get
            {
                if (this.ComSpec == null)
                {
                    return null;
                }
                return PortPrototypeViewModel.ReadableInitValue(this.InitValueSpecification, this.DataElement.TypeTref.Value);
            }
        }

        #region Button New

        /// <summary>
        /// Created on the first read of NewLocalInitValueCommand and released in Dispose.
        /// </summary>
        private RelayCommand newLocalInitValueCommand;
        public ICommand NewLocalInitValueCommand
        {
            get
            {
                return this.newLocalInitValueCommand ??
                    (this.newLocalInitValueCommand = new RelayCommand(this.NewLocalInitValue, this.CanNewLocalInitValue));
            }
        }

        /// <summary>
        /// Acts only when the type reference resolves to an IAutosarDataType: the proxy first
        /// creates a value matching that type, then the editor opens on it. The row is refreshed
        /// whatever the editor returns.
        /// </summary>
        private void NewLocalInitValue(object obj)
        {
            if (this.DataElement.TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                this.ComSpec.GetInitValueProxy().TryCreateForDataType(this.DataElement.TypeTref.Value);
                PortPrototypeViewModel.EditInitValue(
                    this.ComSpec.GetInitValueProxy(),
                    this.DataElement.TypeTref.ValueAs<IAutosarDataType>(),
                    this.port.Owner,
                    this.port,
                    this.DataElement,
                    this.ownerView.OwnerView);
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// All five checks must hold: view writable, com spec present, no init value yet, type
        /// resolves, and the type reports NoProblems for creating a constant. For example, once an
        /// init value exists this returns false, the button collapses, and Edit and Delete become
        /// available instead.
        /// </summary>
        private bool CanNewLocalInitValue(object obj)
        {
            return this.ownerView.IsNotReadOnly &&
             this.GetComSpec() != null &&
             this.InitValueSpecification == null &&
             this.DataElement.TypeTref.ValueAs<IAutosarDataType>() != null &&
             this.DataElement.TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() == CanCreateConstantKind.NoProblems;
        }



        /// <summary>
        /// Uses the same rule as the command; the argument is passed as null because the rule
        /// ignores it.
        /// </summary>
        public Visibility NewLocalInitValueVisible
        {
            get
            {
                if (this.CanNewLocalInitValue(null))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
        #endregion Button New

        #region Button New Library

        private RelayCommand newLibraryInitValueCommand;
        /// <summary>
        /// Its can-execute is CanNewLocalInitValue, so the library and local buttons are enabled
        /// under the same conditions.
        /// </summary>
        public ICommand NewLibraryInitValueCommand
        {
            get
            {
                return this.newLibraryInitValueCommand ??
                       (this.newLibraryInitValueCommand = new RelayCommand(this.NewLibraryInitValue, this.CanNewLocalInitValue));
            }
        }

        /// <summary>
        /// Unlike the local variant, nothing is created beforehand; the editor opens on the proxy
        /// directly and the row refreshes only when EditInitValue returns true.
        /// </summary>
        private void NewLibraryInitValue(object obj)
        {
            if (PortPrototypeViewModel.EditInitValue(this.ComSpec.GetInitValueProxy(),
                this.DataElement.TypeTref.ValueAs<IAutosarDataType>(),
                this.port.Owner,
                this.port,
                this.DataElement,
                this.ownerView.OwnerView))
            {
                OnPropertyChanged(string.Empty);
            }
        }





        #endregion Button New Library

        #region Select Init Value

        private RelayCommand selectInitValueCommand;
        public ICommand SelectInitValueCommand
        {
            get
            {
                return this.selectInitValueCommand ?? (this.selectInitValueCommand = new RelayCommand(this.SelectInitValue, this.CanSelectInitValue));
            }
        }

        /// <summary>
        /// Does not require the init value to be absent, so an existing value can be replaced by a
        /// selected one.
        /// </summary>
        private bool CanSelectInitValue(object obj)
        {
            return this.ownerView.IsNotReadOnly && this.ComSpecExists;
        }

        private void SelectInitValue(object obj)
        {
            if (PortPrototypeViewModel.SelectInitValueForProxy(this.ComSpec.GetInitValueProxy(), this.ownerView.OwnerView))
            {
                this.OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Depends only on ComSpecExists, not on read-only state, so in a read-only view the button
        /// can be visible while its command is disabled.
        /// </summary>
        public Visibility SelectInitValueVisible
        {
            get
            {
                if (this.ComSpecExists)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }



        #endregion Select Init Value

        #region Buttons Delete InitValue

        private RelayCommand deleteInitValueCommand;
        /// <summary>
        /// Shares CanPropertiesInitValue with Edit, so Delete is only offered when an init value
        /// exists.
        /// </summary>
        public ICommand DeleteInitValueCommand
        {
            get
            {
                return this.deleteInitValueCommand ??
                    (this.deleteInitValueCommand = new RelayCommand(this.DeleteInitValue, this.CanPropertiesInitValue));
            }
        }

        /// <summary>
        /// Relies on the can-execute rule having ensured InitValueSpecification is not null, then
        /// refreshes the row.
        /// </summary>
        private void DeleteInitValue(object obj)
        {
            this.InitValueSpecification.DeleteForComfortableAccess();
            this.OnPropertyChanged(string.Empty);
        }



        #endregion Buttons Delete InitValue

        #region Button Edit

        private RelayCommand propertiesInitValueCommand;
        public ICommand PropertiesInitValueCommand
        {
            get
            {
                return this.propertiesInitValueCommand ??
                    (this.propertiesInitValueCommand = new RelayCommand(this.PropertiesInitValue, this.CanPropertiesInitValue));
            }
        }

        /// <summary>
        /// Writable view, com spec present and an init value present; Edit, Delete and
        /// PropertiesInitValueVisible all use this rule.
        /// </summary>
        private bool CanPropertiesInitValue(object obj)
        {
            return this.ownerView.IsNotReadOnly &&
                     this.ComSpec != null &&
                     this.InitValueSpecification != null;
        }

        /// <summary>
        /// On confirmation the owner view refreshes all of its rows, not only this one.
        /// </summary>
        private void PropertiesInitValue(object obj)
        {
            if (PortPrototypeViewModel.EditInitValue(this.ComSpec.GetInitValueProxy(),
                this.DataElement.TypeTref.ValueAs<IAutosarDataType>(),
                this.port.Owner,
                this.port,
                this.DataElement,
                this.ownerView.OwnerView))
            {
                this.ownerView.RefreshGUIForAllElements();
            }
        }


        public Visibility PropertiesInitValueVisible
        {
            get
            {
                if (this.CanPropertiesInitValue(null))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
        #endregion Button Edit

        #region DisposeManaged

        /// <summary>
        /// Each command exists only if its property was read, hence the null checks; fields are
        /// nulled so a second call does nothing more for them.
        /// </summary>
        public override void Dispose()
        {
            if (this.newLocalInitValueCommand != null)
            {
                this.newLocalInitValueCommand.Dispose();
                this.newLocalInitValueCommand = null;
            }
            if (this.newLibraryInitValueCommand != null)
            {
                this.newLibraryInitValueCommand.Dispose();
                this.newLibraryInitValueCommand = null;
            }
            if (this.selectInitValueCommand != null)
            {
                this.selectInitValueCommand.Dispose();
                this.selectInitValueCommand = null;
            }
            if (this.deleteInitValueCommand != null)
            {
                this.deleteInitValueCommand.Dispose();
                this.deleteInitValueCommand = null;
            }
            if (this.propertiesInitValueCommand != null)
            {
                this.propertiesInitValueCommand.Dispose();
                this.propertiesInitValueCommand = null;
            }
            base.Dispose();
        }

        #endregion DisposeManaged
    }
}
