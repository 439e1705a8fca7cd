/*
 * Abstract row view-model for one data element in the sender com-spec grid. Derived classes supply
 * the com spec through GetSenderComSpec, which may return null; every property reads and writes
 * through it, returning a default and ignoring writes when it is null. Numeric text is parsed and
 * formatted with the invariant culture, and typed timeout text is kept in a field so the view
 * echoes it once. Three RelayCommands add, open or delete the network representation and raise
 * property-change notifications so bound controls re-evaluate.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Globalization;

    using ViewModels = torneTec.SystemDesk.GuiFoundation.ViewModels;
    using torneTec.SystemDesk.GuiFoundation.ViewModels;
    using torneTec.SystemDesk.GuiFoundation.Helper;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
    using torneTec.SystemDesk.DomainModel.EntityFoundation;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

    public abstract class SenderComSpecRowWrapper : ComSpecRowWrapper
    {
        /// <summary>
        /// Holds the timeout text the user last typed; the Timeout getter returns it once and then
        /// clears it, and otherwise formats the stored number.
        /// </summary>
        string timeout;
        string dataUpdatePeriod;

        protected SenderComSpecRowWrapper(DomainModel.AUTOSAR.SWComponentTemplate.Components.IPortPrototype port, DomainModel.AUTOSAR.SWComponentTemplate.Datatype.IVariableDataPrototype de, ComSpecGridControlViewModel view) : base(port, view)
        {
            this.DataElement = de;
            // Each command pairs a handler with a Can... check, so controls bound to it are
            // disabled while the check fails.
            this.AddNetworkRepresentationCommand = new RelayCommand(AddNetworkRepresentation, CanAddNetworkRepresentation);
            this.DeleteNetworkRepresentationCommand = new RelayCommand(DeleteNetworkRepresentation, CanDeleteNetworkRepresentation);
            this.PropertiesNetworkRepresentationCommand = new RelayCommand(PropertiesNetworkRepresentation, CanPropertiesNetworkRepresentation);
        }

        public override void Dispose()
        {
            // The base class is disposed first, then the element reference is dropped and the
            // three commands are released; the casts hold because the constructor always assigns
            // RelayCommand instances.
            base.Dispose();
            this.DataElement = null;
            ((RelayCommand)this.AddNetworkRepresentationCommand).Dispose();
            ((RelayCommand)this.DeleteNetworkRepresentationCommand).Dispose();
            ((RelayCommand)this.PropertiesNetworkRepresentationCommand).Dispose();
        }

        /// <summary>
        /// need to get rid of cached value, is necessary since we allow NaN
        /// </summary>
        internal override void RevalidateAfterSubDialog()
        {
            this.timeout = null;
        }

        /// <summary>
        /// Returns the com spec backing this row, or null when none exists; every accessor below
        /// re-queries it instead of holding it.
        /// </summary>
        internal abstract ISenderComSpec GetSenderComSpec();

        public abstract string InitValue { get; }

        protected internal override DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable GetInterfaceElement()
        {
            return this.DataElement;
        }

        public bool TransmissionAck
        {
            get
            {
                var result =
                    this.GetSenderComSpec() != null &&
                    this.GetSenderComSpec().TransmissionAcknowledge.Value != null;

                return result;
            }

            set
            {
                if (this.GetSenderComSpec() == null) { return; }

                // Checking creates a fresh acknowledgement entry through SetNew; unchecking
                // deletes the current one.
                if (value)
                {
                    this.GetSenderComSpec().TransmissionAcknowledge.SetNew(false);
                }
                else
                {
                    this.GetSenderComSpec().TransmissionAcknowledge.Value.Delete();
                }

                // Timeout and TimeoutEnabled both depend on whether the acknowledgement exists, so
                // their bindings must re-read after it is added or removed.
                this.OnPropertyChanged(nameof(this.Timeout));
                this.OnPropertyChanged(nameof(this.TimeoutEnabled));
            }
        }

        public string Timeout
        {
            get
            {
                if (this.GetSenderComSpec() != null && this.GetSenderComSpec().TransmissionAcknowledge.Value != null)
                {
                    if (this.GetSenderComSpec().TransmissionAcknowledge.Value.Timeout.Value != null)
                    {
                        // With no pending typed text the stored double is formatted, e.g. 0.5
                        // gives "0.5"; if the user typed "0.50", that exact text is returned on
                        // this read and the cache is cleared, so the next read shows "0.5".
                        if (string.IsNullOrEmpty(this.timeout))
                        {
                            return this.GetSenderComSpec().TransmissionAcknowledge.Value.Timeout.Value.Value.ToString(NumberFormatInfo.InvariantInfo);
                        }
                        else
                        {
                            var tmp = this.timeout;
                            this.timeout = null;
                            return tmp;
                        }
                    }
                }

                // Null whenever there is no com spec, no acknowledgement, or no timeout value.
                return null;
            }

            set
            {
                if (this.GetSenderComSpec() == null) { return; }

                // Empty text clears the timeout. When no acknowledgement exists, the ?. skips the
                // write and also skips the parse.
                if (string.IsNullOrEmpty(value))
                {
                    this.GetSenderComSpec().TransmissionAcknowledge.Value?.Timeout.TrySet(null);
                }
                else
                {
                    // Text that is not a number in invariant format makes double.Parse throw
                    // FormatException before anything is stored.
                    this.GetSenderComSpec().TransmissionAcknowledge.Value?.Timeout.TrySet(
                        double.Parse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo));

                    // do this to not let it convert to - INF / INF
                    this.timeout = value;
                }
            }
        }

        public bool TimeoutEnabled
        {
            get
            {
                // The timeout cell is editable exactly when an acknowledgement exists, which
                // matches the TransmissionAck checkbox.
                return
                    (this.GetSenderComSpec() != null) &&
                    (this.GetSenderComSpec().TransmissionAcknowledge.Value != null);
            }
        }

        public HandleOutOfRangeEnum HandleOutOfRange
        {
            get { return (this.GetSenderComSpec() == null) ? HandleOutOfRangeEnum.NONE : this.GetSenderComSpec().HandleOutOfRange.Value; }
            set
            {
                if (this.GetSenderComSpec() == null) { return; }
                this.GetSenderComSpec().HandleOutOfRange.TrySet(value);
                // An empty property name signals that every property of the row changed, so all
                // bindings re-read.
                this.OnPropertyChanged(string.Empty);
            }
        }
        public bool? UsesEndToEndProtection
        {
            // Null covers both a missing com spec and an unset flag, which lets a three-state
            // checkbox show its indeterminate state; CalculatedValue is called with null
            // arguments.
            get { return (this.GetSenderComSpec() == null || this.GetSenderComSpec().UsesEndToEndProtection.Value == null) ? new bool?() : this.GetSenderComSpec().UsesEndToEndProtection.Value.CalculatedValue((IList<Core.RawMessage>)null, null); }
            set
            {
                if (this.GetSenderComSpec() == null) { return; }
                // Null clears the flag; a true or false value first creates the entry when it is
                // absent and then stores the value in it.
                if (value == null)
                {
                    this.GetSenderComSpec().UsesEndToEndProtection.TryClear();
                }
                else
                {
                    if (this.GetSenderComSpec().UsesEndToEndProtection.Value == null)
                    {
                        this.GetSenderComSpec().UsesEndToEndProtection.SetNew(false);
                    }
                    this.GetSenderComSpec().UsesEndToEndProtection.Value.TrySetValue(value.Value);
                }
            }
        }
        /// <summary>
        /// These defaults disable the init value cell and hide its buttons; derived classes may
        /// override them for elements that have an init value.
        /// </summary>
        public virtual bool InitValueEnabled
        {
            get { return false; }
        }

        public virtual Visibility NewLocalInitValueVisible
        {
            get { return Visibility.Hidden; }
        }

        public virtual Visibility SelectInitValueVisible
        {
            get { return Visibility.Hidden; }
        }

        public virtual Visibility DeleteInitValueVisible
        {
            get { return Visibility.Hidden; }
        }

        public virtual Visibility PropertiesInitValueVisible
        {
            get { return Visibility.Hidden; }
        }

        public string NetworkRepresentation
        {
            // Returns a fixed label when a network representation exists and null otherwise, so
            // the cell shows text only when there is something to open.
            get { return this.GetSenderComSpec() != null && this.GetSenderComSpec().NetworkRepresentation.Value != null ? "NetworkRepresentation" : null; }
        }

        public ICommand AddNetworkRepresentationCommand { get; private set; }
        /// <summary>
        /// The Can... checks ignore their argument, so null is passed to reuse them for button
        /// visibility.
        /// </summary>
        public Visibility AddNetworkRepresentationVisible { get { return CanAddNetworkRepresentation(null) ? Visibility.Visible : Visibility.Hidden; } }

        private bool CanAddNetworkRepresentation(object obj)
        {
            return this.ownerView.IsNotReadOnly && this.GetSenderComSpec() != null && this.GetSenderComSpec().NetworkRepresentation.Value == null;
        }

        private void AddNetworkRepresentation(object obj)
        {
            // SetNew(false) creates the entry; the empty-name notification then refreshes the
            // label and every add, delete and properties visibility.
            this.GetSenderComSpec().NetworkRepresentation.SetNew(false);
            this.OnPropertyChanged(string.Empty);
        }

        public Visibility PropertiesNetworkRepresentationVisible { get { return CanPropertiesNetworkRepresentation(null) ? Visibility.Visible : Visibility.Hidden; } }

        /// <summary>
        /// Opening properties is not gated on IsNotReadOnly, so the dialog can still be shown for a
        /// read-only grid.
        /// </summary>
        private bool CanPropertiesNetworkRepresentation(object obj)
        {
            return this.GetSenderComSpec() != null && this.GetSenderComSpec().NetworkRepresentation.Value != null;
        }

        public ICommand PropertiesNetworkRepresentationCommand { get; private set; }

        private void PropertiesNetworkRepresentation(object obj)
        {
            // The dialog is shown on the grid's owner view; afterwards only the label is
            // refreshed.
            this.ownerView.OwnerView.DialogManager.ShowDialog(this.GetSenderComSpec().NetworkRepresentation.Value, this.ownerView.OwnerView);
            this.OnPropertyChanged(nameof(this.NetworkRepresentation));
        }

        public ICommand DeleteNetworkRepresentationCommand { get; private set; }

        protected internal DomainModel.AUTOSAR.SWComponentTemplate.Datatype.IVariableDataPrototype DataElement { get; set; }

        private void DeleteNetworkRepresentation(object obj)
        {
            // After the refresh, clearing the representation hides both the label and the
            // properties button, since both test for it.
            this.GetSenderComSpec().NetworkRepresentation.Clear();
            this.OnPropertyChanged(string.Empty);
        }

        private bool CanDeleteNetworkRepresentation(object obj)
        {
            return this.GetSenderComSpec() != null && this.ownerView.IsNotReadOnly && this.GetSenderComSpec().NetworkRepresentation.Value != null;
        }

        public string DataUpdatePeriod
        {
            get
            {
                // Formats the period with the invariant culture and yields null when there are no
                // transmission props or no period set; the result is also stored in the
                // dataUpdatePeriod field.
                return this.GetSenderComSpec() == null ? null : (this.dataUpdatePeriod = this.GetSenderComSpec().TransmissionProps.Value?.DataUpdatePeriod.Value?.ToString(NumberFormatInfo.InvariantInfo));
            }

            set
            {
                var comSpec = this.GetSenderComSpec();
                if (comSpec == null) { return; }
                var props = comSpec.TransmissionProps.Value;
                // Empty text clears only an existing period and never creates transmission props.
                if (string.IsNullOrEmpty(value))
                {
                    if (props != null) { props.DataUpdatePeriod.TrySet(null); }
                }
                else
                {
                    // Missing transmission props are created before parsing, so they exist even if
                    // double.Parse then throws FormatException on non-numeric text.
                    if (props == null) { props = comSpec.TransmissionProps.SetNew(false); }
                    props.DataUpdatePeriod.TrySet(double.Parse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo));
                    this.dataUpdatePeriod = value;
                }
            }
        }

        /// <summary>
        /// Indicates if the elements of the port are primarily intended for consumption from a different MS or hosting system.
        /// </summary>
        public DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec.SenderIntentEnum SenderIntent
        {
            get { return (this.GetSenderComSpec() == null) ? DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec.SenderIntentEnum.NONE : this.GetSenderComSpec().SenderIntent.Value; }
            set
            {
                if (this.GetSenderComSpec() == null) { return; }
                this.GetSenderComSpec().SenderIntent.TrySet(value);
                // Unlike HandleOutOfRange, only SenderIntent is re-notified after the write.
                this.OnPropertyChanged(nameof(this.SenderIntent));
            }
        }
    }
}
