/*
 * Adapts one nonqueued sender com spec, found on a port for a single data element, into a grid row
 * that exposes its init value and the commands to create, select, edit and delete it. The
 * constructor looks up the com spec, which stays null when the port has none of this kind.
 * CreateComSpec adds or removes it, and RevalidateAfterSubDialog runs the base check before
 * dropping a com spec that fails CheckThis. Most Visible properties reuse the command predicates,
 * so those buttons are hidden whenever their command cannot run.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
    using Autosar403.SWComponentTemplate.Components.PortPrototype;

    /// <summary>
    /// Class implementing row data type used inside the grid control.
    /// </summary>
    public class NonQueuedSenderComSpecRowWrapper : SenderComSpecRowWrapper
    {
        /// <summary>
        /// Null when the port has no nonqueued sender com spec for the data element; InitValue
        /// tests it, while command actions assume it is set.
        /// </summary>
        private INonqueuedSenderComSpec comSpec;

        public NonQueuedSenderComSpecRowWrapper(IPortPrototype port, IVariableDataPrototype de, ComSpecGridControlViewModel view)
            : base(port, de, view)
        {
            // New local and new library share CanNewLocalInitValue, and properties and delete
            // share CanPropertiesInitValue.
            NewLocalInitValueCommand = new RelayCommand(NewLocalInitValue, CanNewLocalInitValue);
            PropertiesInitValueCommand = new RelayCommand(PropertiesInitValue, CanPropertiesInitValue);
            DeleteInitValueCommand = new RelayCommand(DeleteInitValue, CanPropertiesInitValue);
            NewLibraryInitValueCommand = new RelayCommand(NewLibraryInitValue, CanNewLocalInitValue);
            SelectInitValueCommand = new RelayCommand(SelectInitValue, CanSelectInitValue);
            // The as-cast leaves comSpec null when the sender com spec for this element is missing
            // or not a nonqueued one; the predicates read it only when evaluated.
            comSpec = port.GetSenderComSpec(de) as INonqueuedSenderComSpec;
        }

        /// <summary>
        /// Disposes the commands built in the constructor first and the base last; the casts rely
        /// on the properties still holding those RelayCommand instances.
        /// </summary>
        public override void Dispose()
        {
            ((RelayCommand)NewLocalInitValueCommand).Dispose();
            ((RelayCommand)PropertiesInitValueCommand).Dispose();
            ((RelayCommand)DeleteInitValueCommand).Dispose();
            ((RelayCommand)NewLibraryInitValueCommand).Dispose();
            ((RelayCommand)SelectInitValueCommand).Dispose();
            base.Dispose();
        }

        internal override void RevalidateAfterSubDialog()
        {
            // Base revalidation runs before this row checks its own com spec.
            base.RevalidateAfterSubDialog();
            if (comSpec != null && !comSpec.CheckThis(null))
            {
                comSpec = null;
            }
            OnPropertyChanged(string.Empty);
        }

        internal override object GetComSpec()
        {
            return comSpec;
        }

        internal override ISenderComSpec GetSenderComSpec()
        {
            return comSpec;
        }

        /// <summary>
        /// true fetches or creates the nonqueued sender com spec; false deletes the held one and
        /// needs it to be non-null, since Delete is called unchecked.
        /// </summary>
        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                comSpec = port.CreateOrGetNonqueuedSenderComSpec(DataElement);
            }
            else
            {
                comSpec.Delete();
                comSpec = null;
            }
        }

        #region ISenderComSpecRow

        public override bool InitValueEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        public override string InitValue
        {
            get
            {
                if (comSpec != null)
                {
                    // Formats the init value for display against the element's type; returns null
                    // when no com spec is held.
                    return PortPrototypeViewModel.ReadableInitValue(comSpec.InitValue.Value, ((IAutosarDataPrototype)DataElement).TypeTref.Value);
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
            // Does nothing when the element's type reference does not resolve to an
            // IAutosarDataType.
            if (((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                // Creates an init value for the data type before opening the editor, so the row
                // refreshes whatever the editor returns.
                comSpec.GetInitValueProxy().TryCreateForDataType(((IAutosarDataType)((IAutosarDataPrototype)DataElement).TypeTref.Value));
                PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, DataElement, ownerView.OwnerView);
                OnPropertyChanged("");
            }
        }

        private bool CanNewLocalInitValue(object obj)
        {
            // Offered only when editable, a com spec exists, no init value is set yet, and the
            // type reports that a constant can be created; the library command shares this check.
            return ownerView.IsNotReadOnly && GetComSpec() != null && comSpec.InitValue.Value == null && ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>() != null && ((IAutosarDataTypeCommonBase)((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>()).CheckCanCreateConstant() == CanCreateConstantKind.Ok;
        }

        public override Visibility NewLocalInitValueVisible
        {
            get
            {
                if (CanNewLocalInitValue(null))
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        public ICommand NewLibraryInitValueCommand { get; private set; }

        private void NewLibraryInitValue(object obj)
        {
            // Opens the editor without creating a value first and refreshes only when it returns
            // true.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, DataElement, ownerView.OwnerView))
            {
                OnPropertyChanged("");
            }
        }

        public ICommand SelectInitValueCommand { get; private set; }

        private bool CanSelectInitValue(object obj)
        {
            return ownerView.IsNotReadOnly && ComSpecExists;
        }

        private void SelectInitValue(object obj)
        {
            if (PortPrototypeViewModel.SelectInitValueForProxy(comSpec.GetInitValueProxy(), ownerView.OwnerView))
            {
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Depends on ComSpecExists alone, without the read-only check in CanSelectInitValue.
        /// </summary>
        public override Visibility SelectInitValueVisible
        {
            get
            {
                if (ComSpecExists)
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }

        public ICommand DeleteInitValueCommand { get; private set; }

        private void DeleteInitValue(object obj)
        {
            // Dereferences the current init value, which CanPropertiesInitValue requires to be
            // non-null.
            comSpec.InitValue.Value.DeleteForComfortableAccess();
            OnPropertyChanged("");
        }

        public ICommand PropertiesInitValueCommand { get; private set; }

        private bool CanPropertiesInitValue(object obj)
        {
            return ownerView.IsNotReadOnly && comSpec != null && comSpec.InitValue.Value != null;
        }

        private void PropertiesInitValue(object obj)
        {
            // A confirmed edit refreshes every element of the owner view, not only this row.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), ((IAutosarDataPrototype)DataElement).TypeTref.ValueAs<IAutosarDataType>(), (IARElement)((IBaseElement)port).Owner, port, DataElement, ownerView.OwnerView))
            {
                ownerView.RefreshGUIForAllElements();
            }
        }

        public override Visibility PropertiesInitValueVisible
        {
            get
            {
                if (CanPropertiesInitValue(null))
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
        }
        #endregion
    }
}
