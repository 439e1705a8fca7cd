/*
 * Backs one row of the ComSpec grid for a single NvData element of a provide port, exposing the
 * NvProvideComSpec's RAM block and ROM block init values as display text. Each of the two values
 * has five commands (new local, new library, select, delete, properties), each paired with a
 * can-execute predicate and, for most, a Visibility property built from that predicate. The
 * constructor looks up any existing com spec for the element, and CreateComSpec later creates or
 * deletes it, so comSpec may be null and every predicate checks that first. Most actions end with
 * OnPropertyChanged(string.Empty), which makes every binding on the row re-read its value. Dispose
 * releases all ten commands before the base class.
 */
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// Represents an row in the ComSpec-Grid for NvProvideComSpec elements.
    /// </summary>
    public class NvProvideComSpecRowWrapper : ComSpecRowWrapper
    {
        #region Properties

        /// <summary>
        /// The local data element the com spec belongs to.
        /// </summary>
        protected internal IVariableDataPrototype dataElement;

        /// <summary>
        /// Mirrors the base ComSpecExists, so the init value cells are enabled only while the row
        /// actually has a com spec.
        /// </summary>
        public bool InitValueEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        public string InitValue
        {
            get
            {
                // Yields null when there is no com spec, which leaves the cell empty; otherwise
                // the RAM block init value is formatted against the data element's type reference.
                return comSpec != null
                        ? PortPrototypeViewModel.ReadableInitValue(comSpec.RamBlockInitValue.Value,
                                                                   ((IAutosarDataPrototype)dataElement).
                                                                       TypeTref.Value)
                        : null;
            }
        }

        /// <summary>
        /// The NvComSpec this wrapper represents.
        /// </summary>
        internal INvProvideComSpec comSpec;

        /// <summary>
        /// The command form "new local" value.
        /// </summary>
        public ICommand NewLocalInitValueCommand { get; private set; }

        private void NewLocalInitValue(object obj)
        {
            // Nothing happens, and no refresh is raised, when the element's type reference does
            // not resolve to an IAutosarDataType.
            if (((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                // A value shaped for the data type is created on the RAM block proxy first, so the
                // editor opened next has something to edit rather than an empty slot.
                comSpec.GetRamBlockInitValueProxy().TryCreateForDataType((IAutosarDataType)((IAutosarDataPrototype)dataElement).TypeTref.Value);

                // The editor gets the port's owner as context element; its return value is
                // ignored, so the row refreshes even when the editor reports no change.
                PortPrototypeViewModel.EditInitValue(comSpec.GetRamBlockInitValueProxy(), ((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, dataElement, ownerView.OwnerView);
                // An empty property name marks every property as changed, so the visibility
                // properties that depend on RamBlockInitValue are re-evaluated too.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// "NewLocalInitValue" can be displayed if [NewLocalInitValue ] is allowed.
        /// </summary>
        private bool CanNewLocalInitValue(object obj)
        {
            // The checks run cheapest-first and each failure returns false: writable view with an
            // existing com spec, a resolvable data type, no RAM value yet, and a type that allows
            // constant creation. The constructor also uses this predicate for the new library
            // command.
            if (!ownerView.IsNotReadOnly || GetComSpec() == null)
            {
                return false;
            }
            if (((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>() == null)
            {
                return false;
            }
            // An existing value blocks creation; that value is reached through the select,
            // properties or delete commands instead.
            if (comSpec.RamBlockInitValue.Value != null)
            {
                return false;
            }
            if (((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() != CanCreateConstantKind.NoError)
            {
                return false;
            }
            return true;
        }

        public Visibility NewLocalInitValueVisible
        {
            get
            {
                // The command predicate is reused with a null argument, so the button is collapsed
                // exactly when the command could not execute.
                return CanNewLocalInitValue(null) ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        /// <summary>
        /// The command for "new library" value.
        /// </summary>
        public ICommand NewLibraryInitValueCommand { get; private set; }

        private void NewLibraryInitValue(object obj)
        {
            // Unlike new local, no value is created on the proxy beforehand; the row refreshes
            // only when EditInitValue returns true.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetRamBlockInitValueProxy(), ((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, dataElement, ownerView.OwnerView))
            {
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// The command for "select" value.
        /// </summary>
        public ICommand SelectInitValueCommand { get; private set; }

        /// <summary>
        /// "SelectInitValue" can be displayed if [SelectInitValue ] is allowed.
        /// </summary>
        private bool CanSelectInitValue(object obj)
        {
            // Unlike new local, selecting does not require the RAM value to be empty, so an
            // existing value can be replaced.
            return this.ownerView.IsNotReadOnly && this.ComSpecExists;
        }

        private void SelectInitValue(object obj)
        {
            // Only a true result from the selection dialog triggers the refresh.
            if (PortPrototypeViewModel.SelectInitValueForProxy(comSpec.GetRamBlockInitValueProxy(), ownerView.OwnerView))
            {
                OnPropertyChanged(string.Empty);
            }          
        }

        public Visibility SelectInitValueVisible
        {
            get
            {
                // Visibility depends on ComSpecExists alone, so in a read-only view the select
                // button can stay visible while its command is disabled.
                return ComSpecExists ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The command for "delete" value.
        /// </summary>
        public ICommand DeleteInitValueCommand { get; private set; }

        private void DeleteInitValue(object obj)
        {

            // Dereferences the RAM value without a null check; its command is gated by
            // CanPropertiesInitValue, which requires that value to be non-null.
            comSpec.RamBlockInitValue.Value.DeleteForComfortableAccess();
            OnPropertyChanged(string.Empty);
        }


        /// <summary>
        /// The command for "properties" value.
        /// </summary>
        public ICommand PropertiesInitValueCommand { get; private set; }

        /// <summary>
        /// "PropertiesInitValue" can be displayed if [PropertiesInitValue ] is allowed.
        /// </summary>
        private bool CanPropertiesInitValue(object obj)
        {
            // The short-circuit order matters: comSpec is tested before its RamBlockInitValue is
            // read.
            return this.ownerView.IsNotReadOnly && comSpec != null && this.comSpec.RamBlockInitValue.Value != null;
        }

        private void PropertiesInitValue(object obj)
        {
            // Edits the existing RAM value in place through the proxy.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetRamBlockInitValueProxy(), ((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, dataElement, ownerView.OwnerView))
            {
                // A successful edit refreshes every row of the grid, not only this one.
                ownerView.RefreshGUIForAllElements();
            }            
        }

        public Visibility PropertiesInitValueVisible
        {
            get
            {
                return CanPropertiesInitValue(null) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string RomBlockInitValue
        {
            get
            {
                // Same formatting as InitValue, but for the ROM block init value.
                return comSpec != null
                        ? PortPrototypeViewModel.ReadableInitValue(comSpec.RomBlockInitValue.Value,
                                                                   ((IAutosarDataPrototype)dataElement).
                                                                       TypeTref.Value)
                        : null;
            }
        }

        /// <summary>
        /// The command form "new local" value.
        /// </summary>
        public ICommand NewLocalRomBlockInitValueCommand { get; private set; }

        /// <summary>
        /// Mirrors NewLocalInitValue for the ROM block, going through GetRomBlockInitValueProxy
        /// instead of the RAM block proxy.
        /// </summary>
        private void NewLocalRomBlockInitValue(object obj)
        {
            if (((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                comSpec.GetRomBlockInitValueProxy().TryCreateForDataType((IAutosarDataType)((IAutosarDataPrototype)dataElement).TypeTref.Value);

                PortPrototypeViewModel.EditInitValue(comSpec.GetRomBlockInitValueProxy(), ((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, dataElement, ownerView.OwnerView);
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// "NewLocalRomBlockInitValue" can be displayed if [NewLocalRomBlockInitValue ] is allowed.
        /// </summary>
        private bool CanNewLocalRomBlockInitValue(object obj)
        {
            // Same four-step gate as CanNewLocalInitValue, except that it is the ROM value that
            // must still be empty.
            if (!ownerView.IsNotReadOnly || GetComSpec() == null)
            {
                return false;
            }
            if (((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>() == null)
            {
                return false;
            }
            if (comSpec.RomBlockInitValue.Value != null)
            {
                return false;
            }
            if (((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() != CanCreateConstantKind.NoError)
            {
                return false;
            }
            return true;
        }

        public Visibility NewLocalRomBlockInitValueVisible
        {
            get
            {
                return CanNewLocalRomBlockInitValue(null) ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        /// <summary>
        /// The command for "new library" value.
        /// </summary>
        public ICommand NewLibraryRomBlockInitValueCommand { get; private set; }

        private void NewLibraryRomBlockInitValue(object obj)
        {
            // Refreshes only on a true result, like the RAM block variant.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetRomBlockInitValueProxy(), ((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, dataElement, ownerView.OwnerView))
            {
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// The command for "select" value.
        /// </summary>
        public ICommand SelectRomBlockInitValueCommand { get; private set; }

        /// <summary>
        /// "SelectRomBlockInitValue" can be displayed if [SelectRomBlockInitValue ] is allowed.
        /// </summary>
        private bool CanSelectRomBlockInitValue(object obj)
        {
            // Same condition as CanSelectInitValue; the RAM and ROM select commands are always
            // enabled together.
            return this.ownerView.IsNotReadOnly && this.ComSpecExists;
        }

        private void SelectRomBlockInitValue(object obj)
        {
            if (PortPrototypeViewModel.SelectInitValueForProxy(comSpec.GetRomBlockInitValueProxy(), ownerView.OwnerView))
            {
                OnPropertyChanged(string.Empty);
            }                      
        }

        public Visibility SelectRomBlockInitValueVisible
        {
            get
            {
                return ComSpecExists ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The command for "delete" value.
        /// </summary>
        public ICommand DeleteRomBlockInitValueCommand { get; private set; }

        private void DeleteRomBlockInitValue(object obj)
        {

            // As with the RAM block, a non-null ROM value is only guaranteed by the can-execute
            // predicate bound in the constructor.
            comSpec.RomBlockInitValue.Value.DeleteForComfortableAccess();
            OnPropertyChanged(string.Empty);
        }


        /// <summary>
        /// The command for "properties" value.
        /// </summary>
        public ICommand PropertiesRomBlockInitValueCommand { get; private set; }

        /// <summary>
        /// "PropertiesRomBlockInitValue" can be displayed if [PropertiesRomBlockInitValue ] is allowed.
        /// </summary>
        private bool CanPropertiesRomBlockInitValue(object obj)
        {
            // Guards against a missing com spec before reading RomBlockInitValue.
            return this.ownerView.IsNotReadOnly && comSpec != null && this.comSpec.RomBlockInitValue.Value != null;
        }

        private void PropertiesRomBlockInitValue(object obj)
        {
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetRomBlockInitValueProxy(), ((IAutosarDataPrototype)dataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, dataElement, ownerView.OwnerView))
            {
                // On success the whole grid is refreshed, as for the RAM block properties command.
                ownerView.RefreshGUIForAllElements();
            }  
        }

        public Visibility PropertiesRomBlockInitValueVisible
        {
            get
            {
                return CanPropertiesRomBlockInitValue(null) ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name = "port">The port with the referenced ComSpecElement.</param>
        /// <param name="de">The data element the com spec belongs to.</param>
        /// <param name="view">The parent view this wrapper is displayed in.</param>
        public NvProvideComSpecRowWrapper(IPortPrototype port, IVariableDataPrototype de, ComSpecGridControlViewModel view) :
            base(port, view)
        {
            dataElement = de;
            // New library commands share the new local predicate, so both appear only while the
            // value is still empty; delete commands share the properties predicate, so they
            // require an existing value.
            NewLocalInitValueCommand = new RelayCommand(NewLocalInitValue, CanNewLocalInitValue);
            NewLibraryInitValueCommand = new RelayCommand(NewLibraryInitValue, CanNewLocalInitValue);
            SelectInitValueCommand = new RelayCommand(SelectInitValue, CanSelectInitValue);
            DeleteInitValueCommand = new RelayCommand(DeleteInitValue, CanPropertiesInitValue);
            PropertiesInitValueCommand = new RelayCommand(PropertiesInitValue, CanPropertiesInitValue);

            NewLocalRomBlockInitValueCommand = new RelayCommand(NewLocalRomBlockInitValue, CanNewLocalRomBlockInitValue);
            NewLibraryRomBlockInitValueCommand = new RelayCommand(NewLibraryRomBlockInitValue, CanNewLocalRomBlockInitValue);
            SelectRomBlockInitValueCommand = new RelayCommand(SelectRomBlockInitValue, CanSelectRomBlockInitValue);
            DeleteRomBlockInitValueCommand = new RelayCommand(DeleteRomBlockInitValue, CanPropertiesRomBlockInitValue);
            PropertiesRomBlockInitValueCommand = new RelayCommand(PropertiesRomBlockInitValue, CanPropertiesRomBlockInitValue);



            // May return null when the port has no NvProvideComSpec for this element yet;
            // GetComSpec then returns null and the predicates disable the commands.
            comSpec = port.GetNvProvideComSpec(de);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each cast to RelayCommand holds because the constructor assigns only RelayCommand
        /// instances and the setters are private.
        /// </summary>
        public override void Dispose()
        {
            ((RelayCommand)NewLocalInitValueCommand).Dispose();
            ((RelayCommand)NewLibraryInitValueCommand).Dispose();
            ((RelayCommand)SelectInitValueCommand).Dispose();
            ((RelayCommand)DeleteInitValueCommand).Dispose();
            ((RelayCommand)PropertiesInitValueCommand).Dispose();
            ((RelayCommand)NewLocalRomBlockInitValueCommand).Dispose();
            ((RelayCommand)NewLibraryRomBlockInitValueCommand).Dispose();
            ((RelayCommand)SelectRomBlockInitValueCommand).Dispose();
            ((RelayCommand)DeleteRomBlockInitValueCommand).Dispose();
            ((RelayCommand)PropertiesRomBlockInitValueCommand).Dispose();

            // The data element reference is dropped before base.Dispose runs, so the row stops
            // referring to the model element.
            dataElement = null;
            base.Dispose();
        }

        internal override void RevalidateAfterSubDialog()
        {
            // If the com spec fails CheckThis after a sub-dialog, the reference is dropped so the
            // row behaves as if no com spec existed, and all bindings are refreshed either way.
            if (comSpec != null && !comSpec.CheckThis(null))
            {
                comSpec = null;
            }
            OnPropertyChanged(string.Empty);
        }

        protected internal override IIdentifiable GetInterfaceElement()
        {
            // The data element is what identifies this row's interface element to the base grid
            // logic.
            return dataElement;
        }

        internal override object GetComSpec()
        {
            return comSpec;
        }

        internal override void CreateComSpec(bool create)
        {
            // With true, CreateOrGetNvProvideComSpec returns the port's com spec for the element,
            // creating one if needed. With false, the model element is deleted and the reference
            // cleared, which requires comSpec to be non-null at that point.
            if (create)
            {
                comSpec = port.CreateOrGetNvProvideComSpec(dataElement);
            }
            else
            {
                comSpec.Delete();
                comSpec = null;
            }
        }

        #endregion
    }
}
