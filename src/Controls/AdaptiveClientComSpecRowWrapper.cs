/*
 * Row wrappers that let a com spec grid show and edit the adaptive-platform com specs of one port.
 * There is one row type for a field's notifier sender com spec, one for a field's getter client
 * com spec and one for a method's client com spec. Each row keeps the port, its interface element
 * and a cached com spec. The grid creates or removes that com spec through CreateComSpec and reads
 * it through GetComSpec. One client com spec can hold getter, setter and operation references at
 * once, so a client row counts a com spec as its own only while its own reference is set, and
 * removing it clears just that reference while the others are in use.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Windows;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Core;
using IField = torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IField;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// abstract class for adaptive RowWrapper classes on the client side
    /// </summary>
    internal abstract class AdaptiveClientComSpecRowWrapper: ClientComSpecRowWrapperBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal AdaptiveClientComSpecRowWrapper(IPortPrototype port, ComSpecGridControlViewModel view) : base(port, view) { }

        /// <summary>
        /// Client intent of the client com spec
        /// </summary>
        public ClientIntentEnum ClientIntent
        {
            // With no client com spec the property reads as the enum's default value.
            get { return (GetClientComSpec() != null) ? GetClientComSpec().ClientIntent.Value : default; }
            set
            {
                // Without a client com spec the new value is dropped and no change notification is
                // raised.
                if (GetClientComSpec() == null)
                    return;
                GetClientComSpec().ClientIntent.TrySet(value);
                // The owning grid refreshes its client com spec rows before this row raises its
                // own change.
                ownerView.RefreshClientComspecs();
                OnPropertyChanged(nameof(ClientIntent));
            }
        }
    }

    internal class AdaptiveFieldSenderComSpecRowWrapper : SenderComSpecRowWrapper
    {
        /// <summary>
        /// Cached notifier com spec for the field; null while none exists for this port and field.
        /// </summary>
        private IFieldSenderComSpec comSpec;
        private IField fieldElement;

        /// <summary>
        /// The base gets null as its second argument; this row keeps the field itself and answers
        /// GetInterfaceElement from it.
        /// </summary>
        internal AdaptiveFieldSenderComSpecRowWrapper(IPortPrototype port, IField fieldElement, ComSpecGridControlViewModel view) : base(port, null, view)
        {
            this.fieldElement = fieldElement;
            comSpec = port.GetAdaptiveFieldSenderComSpec(fieldElement);
            // Delete reuses the Properties check, because both need an existing init value. New
            // library reuses the New local check, so it is offered only while no init value is
            // set.
            NewLocalInitValueCommand = new RelayCommand(NewLocalInitValue, CanNewLocalInitValue);
            PropertiesInitValueCommand = new RelayCommand(PropertiesInitValue, CanPropertiesInitValue);
            DeleteInitValueCommand = new RelayCommand(DeleteInitValue, CanPropertiesInitValue);
            NewLibraryInitValueCommand = new RelayCommand(NewLibraryInitValue, CanNewLocalInitValue);
            SelectInitValueCommand = new RelayCommand(SelectInitValue, CanSelectInitValue);
        }

        internal override object GetComSpec()
        {
            return comSpec;
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                // Create-or-get, so creating when a com spec already exists reuses that one
                // instead of adding a second.
                comSpec = port.CreateOrGetAdaptiveFieldSenderComSpec(fieldElement);
            }
            else
            {
                // Removes the com spec from the model and then clears the cache; this branch
                // expects comSpec to be non-null.
                comSpec.Delete();
                comSpec = null;
            }
        }

        internal override ISenderComSpec GetSenderComSpec()
        {
            return comSpec;
        }

        protected internal override IIdentifiable GetInterfaceElement()
        {
            return fieldElement;
        }

        public override string InterfaceElement
        {
            get
            {
                // The suffix tells this row apart from the getter and method rows, which can show
                // the same base name.
                return base.InterfaceElement + " (Notifier)";
            }
        }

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
                    // The init value is rendered against the type referenced by the field.
                    return PortPrototypeViewModel.ReadableInitValue(comSpec.InitValue.Value, fieldElement.TypeTref.Value);
                }
                return null;
            }
        }

        public ICommand NewLocalInitValueCommand { get; private set; }

        private void NewLocalInitValue(object obj)
        {
            // Nothing happens unless the field's type reference resolves to an AUTOSAR data type.
            if (fieldElement.TypeTref.ValueAs<IAutosarDataType>() != null)
            {
                // A fresh init value is first created for the field's data type, then opened in
                // the editor. The empty property name asks bindings to reread every property.
                comSpec.GetInitValueProxy().TryCreateForDataType((IAutosarDataType)fieldElement.TypeTref.Value);
                PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), fieldElement.TypeTref.ValueAs<IAutosarDataType>(),
                        port.Owner, port, fieldElement, ownerView.OwnerView);
                OnPropertyChanged(string.Empty);
            }
        }

        private bool CanNewLocalInitValue(object obj)
        {
            // All must hold: the grid is editable, a com spec exists, it has no init value yet,
            // the field is typed, and that type reports that a constant can be created.
            return ownerView.IsNotReadOnly && (GetComSpec() != null && comSpec.InitValue.Value == null &&
                    fieldElement.TypeTref.ValueAs<IAutosarDataType>() != null &&
                    fieldElement.TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() == CanCreateConstantKind.CanBeCreated);
        }

        public override Visibility NewLocalInitValueVisible => CanNewLocalInitValue(null) ? Visibility.Visible : Visibility.Collapsed;

        public ICommand NewLibraryInitValueCommand { get; private set; }

        private void NewLibraryInitValue(object obj)
        {
            // Change notification is raised only when the editor reports an edit.
            if (PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), fieldElement.TypeTref.ValueAs<IAutosarDataType>(),
                port.Owner, port, fieldElement, ownerView.OwnerView))
            {
                OnPropertyChanged(string.Empty);
            }
        }

        public ICommand SelectInitValueCommand { get; private set; }

        private bool CanSelectInitValue(object obj)
        {
            return ownerView.IsNotReadOnly && ComSpecExists;
        }

        private void SelectInitValue(object obj)
        {
            // Notification follows only a confirmed selection.
            if (PortPrototypeViewModel.SelectInitValueForProxy(comSpec.GetInitValueProxy(), ownerView.OwnerView))
            {
                OnPropertyChanged(string.Empty);
            }
        }

        public override Visibility SelectInitValueVisible => ComSpecExists ? Visibility.Visible : Visibility.Collapsed;

        public ICommand DeleteInitValueCommand { get; private set; }

        private void DeleteInitValue(object obj)
        {
            // Relies on CanPropertiesInitValue having ensured a com spec with a non-null init
            // value.
            comSpec.InitValue.Value.DeleteForComfortableAccess();
            OnPropertyChanged(string.Empty);
        }

        public ICommand PropertiesInitValueCommand { get; private set; }

        private bool CanPropertiesInitValue(object obj)
        {
            return ownerView.IsNotReadOnly && comSpec != null && comSpec.InitValue.Value != null;
        }

        private void PropertiesInitValue(object obj)
        {
            bool edited = PortPrototypeViewModel.EditInitValue(comSpec.GetInitValueProxy(), fieldElement.TypeTref.ValueAs<IAutosarDataType>(), port.Owner, port, fieldElement, ownerView.OwnerView);
            if (edited)
            {
                // A successful edit refreshes every row of the grid, not only this one.
                ownerView.RefreshGUIForAllElements();
            }
        }

        public override Visibility PropertiesInitValueVisible => CanPropertiesInitValue(null) ? Visibility.Visible : Visibility.Collapsed;

        internal override void RevalidateAfterSubDialog()
        {
            base.RevalidateAfterSubDialog();
            // The cached com spec is dropped once it no longer passes CheckThis; the base is
            // revalidated first here.
            if (comSpec != null && !comSpec.CheckThis(null))
                comSpec = null;
            OnPropertyChanged(string.Empty);
        }

        public override void Dispose()
        {
            ((RelayCommand)NewLocalInitValueCommand)?.Dispose();
            ((RelayCommand)PropertiesInitValueCommand)?.Dispose();
            ((RelayCommand)DeleteInitValueCommand)?.Dispose();
            ((RelayCommand)NewLibraryInitValueCommand)?.Dispose();
            ((RelayCommand)SelectInitValueCommand)?.Dispose();
            // The five relay commands are disposed above before the field reference is released
            // and the base is disposed.
            fieldElement = null;
            base.Dispose();
        }
    }

    internal class AdaptiveGetterClientComSpecRowWrapper : AdaptiveClientComSpecRowWrapper
    {
        /// <summary>
        /// Com spec found for this field's getter; it may also carry setter or operation
        /// references.
        /// </summary>
        private IClientComSpec comSpec;
        private IField fieldElement;

        internal AdaptiveGetterClientComSpecRowWrapper(IPortPrototype port, IField fieldElement, ComSpecGridControlViewModel view) : base(port, view)
        {
            this.fieldElement = fieldElement;
            // Looked up without creating, so this can be null when the port has no getter com
            // spec.
            comSpec = port.GetAdaptiveGetterClientComSpec(fieldElement);
        }

        internal override object GetComSpec()
        {
            return GetClientComSpec();
        }

        internal override void CreateComSpec(bool create)
        {
            if(create)
            {
                // Create-or-get, so an existing com spec for the field is reused.
                comSpec = port.CreateOrGetAdaptiveGetterClientComSpec(fieldElement);
            }
            else
            {
                // The whole com spec is deleted only when neither an operation nor a setter
                // reference is set. Otherwise only the getter reference is cleared, so the other
                // uses stay.
                if(comSpec.OperationRef.Value == null && comSpec.SetterRef.Value == null)
                {
                    comSpec.Delete();
                }
                else
                {
                    comSpec.GetterRef.Set(null);
                }
                // The cache is cleared in both branches; comSpec must be non-null on entry.
                comSpec = null;
            }
        }

        protected internal override IIdentifiable GetInterfaceElement()
        {
            return fieldElement;
        }

        public override string InterfaceElement
        {
            get
            {
                return base.InterfaceElement + " (Getter)";
            }
        }

        internal override void RevalidateAfterSubDialog()
        {
            // A com spec whose getter reference now points elsewhere or is empty is dropped. This
            // happens before the base call, the reverse of the notifier row.
            if (comSpec != null && comSpec.GetterRef.Value != fieldElement)
                comSpec = null;
            base.RevalidateAfterSubDialog();
        }

        protected internal override IClientComSpec GetClientComSpec()
        {
            // A com spec with an empty getter reference counts as absent here, so one used only as
            // setter or method does not appear in the getter row.
            return comSpec?.GetterRef.Value != null ? comSpec : null;
        }

        public override void Dispose()
        {
            // Drops both references before base disposal; no commands are owned here.
            fieldElement = null;
            comSpec = null;
            base.Dispose();
        }
    }

    internal class AdaptiveMethodClientComSpecRowWrapper : AdaptiveClientComSpecRowWrapper
    {
        /// <summary>
        /// Com spec found for this method; it may also carry getter or setter references.
        /// </summary>
        private IClientComSpec comSpec;
        private IClientServerOperation methodElement;

        internal AdaptiveMethodClientComSpecRowWrapper(IPortPrototype port, IClientServerOperation methodElement, ComSpecGridControlViewModel view) : base(port, view)
        {
            this.methodElement = methodElement;
            // Plain lookup, so this can be null when the port has no client com spec for the
            // method.
            comSpec = port.GetClientComSpec(methodElement);
        }

        internal override object GetComSpec()
        {
            return GetClientComSpec();
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                // Create-or-get, so an existing com spec for the method is reused.
                comSpec = port.CreateOrGetClientComSpec(methodElement);
            }
            else
            {
                // The com spec is deleted only when neither a getter nor a setter reference is
                // set; otherwise just the operation reference is cleared.
                if (comSpec.GetterRef.Value == null && comSpec.SetterRef.Value == null)
                {
                    comSpec.Delete();
                }
                else
                {
                    comSpec.OperationRef.Set(null);
                }
                // The cache is cleared in both branches; comSpec must be non-null on entry.
                comSpec = null;
            }
        }

        protected internal override IIdentifiable GetInterfaceElement()
        {
            return methodElement;
        }

        public override string InterfaceElement
        {
            get
            {
                return base.InterfaceElement + " (Method)";
            }
        }

        internal override void RevalidateAfterSubDialog()
        {
            // A com spec whose operation reference no longer matches this method is dropped before
            // the base revalidates.
            if (comSpec != null && comSpec.OperationRef.Value != methodElement)
                comSpec = null;
            base.RevalidateAfterSubDialog();
        }

        protected internal override IClientComSpec GetClientComSpec()
        {
            // A com spec with an empty operation reference, used only for getter or setter, counts
            // as absent here.
            if (comSpec?.OperationRef.Value != null)
                return comSpec;
            return null;
        }

        public override void Dispose()
        {
            // Releases both references before base disposal.
            methodElement = null;
            comSpec = null;
            base.Dispose();
        }
    }
}
