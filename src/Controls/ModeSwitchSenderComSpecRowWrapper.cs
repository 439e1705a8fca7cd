/*
 * Presents one mode-switch sender ComSpec, keyed by port and mode declaration group, as an
 * editable grid row covering the enhanced mode API, queue length, mode-switched acknowledgement
 * and its timeout. When the ComSpec is absent, the getters yield null or false. Toggling the
 * acknowledgement adds or deletes its definition and tells the dependent timeout cells to refresh.
 * Timeout text the user types is held in a field so the next read echoes it instead of a
 * reformatted number.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    using System.Globalization;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

    public class ModeSwitchSenderComSpecRowWrapper : ComSpecRowWrapper
    {
        /// <summary>
        /// Text last typed into Timeout, returned verbatim by the next read, consumed by that read
        /// and cleared on revalidation.
        /// </summary>
        private string timeout;
        private IModeSwitchSenderComSpec comSpec;
        private IModeDeclarationGroupPrototype modeDeclarationGroup;

        public ModeSwitchSenderComSpecRowWrapper(IPortPrototype port, IModeDeclarationGroupPrototype mdg, ComSpecGridControlViewModel view)
            : base(port, view)
        {
            this.modeDeclarationGroup = mdg;
            // Lookup only, and CreateComSpec(true) creates the ComSpec when it is missing.
            this.comSpec = port.GetModeSwitchSenderComSpec(mdg);
        }

        public bool? EnhancedModeApi
        {
            get => this.comSpec != null ? this.comSpec.EnhancedModeApi.Value : null;
            set => this.comSpec.EnhancedModeApi.TrySet(value);
        }

        public uint? QueueLength
        {
            get => this.comSpec != null ? this.comSpec.QueueLength.Value : null;
            set => this.comSpec.QueueLength.TrySet(value);
        }

        /// <summary>
        /// Queue length can be edited only while a ComSpec exists, as reported by the base class.
        /// </summary>
        public bool QueueLengthEnabled => this.ComSpecExists;

        public bool ModeSwitchedAck
        {
            // True only when a ComSpec exists and holds an acknowledgement definition.
            get => this.comSpec != null && this.comSpec.ModeSwitchedAck.Value != null;
            set
            {
                if (value)
                {
                    // Creates a fresh acknowledgement definition, which starts the Timeout path.
                    this.comSpec.ModeSwitchedAck.SetNew();
                }
                else
                {
                    // delete the definition
                    this.comSpec.ModeSwitchedAck.Value.Delete();
                }

                // Timeout and TimeoutEnabled depend on whether the acknowledgement exists, so
                // their bindings are told to reread.
                this.OnPropertyChanged("Timeout");
                this.OnPropertyChanged("TimeoutEnabled");
            }
        }

        public string Timeout
        {
            get
            {
                // Null when there is no ComSpec, no acknowledgement, or no timeout value.
                if (this.comSpec != null && this.comSpec.ModeSwitchedAck.Value?.Timeout.Value != null)
                {
                    if (string.IsNullOrEmpty(this.timeout))
                    {
                        // With no pending entered text, the stored double is formatted with
                        // invariant culture, so 0.5 reads as "0.5".
                        return this.comSpec.ModeSwitchedAck.Value.Timeout.Value.Value.ToString(NumberFormatInfo.InvariantInfo);
                    }

                    // Returns the entered text once and clears it. For example, typing "1.50"
                    // stores 1.5, shows "1.50" on the next read, and shows "1.5" afterwards.
                    string enteredTimeout = this.timeout;
                    this.timeout = null;
                    return enteredTimeout;
                }

                return null;
            }

            set
            {
                // Null or empty input clears the timeout instead of parsing.
                if (string.IsNullOrEmpty(value))
                {
                    this.comSpec.ModeSwitchedAck.Value.Timeout.TrySet(null);
                }
                else
                {
                    // Parses with invariant culture and float style, so ".5" and "1e-3" are
                    // accepted. Text that is not a number makes double.Parse throw before anything
                    // is stored.
                    this.comSpec.ModeSwitchedAck.Value.Timeout.TrySet(double.Parse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo));
                    this.timeout = value;
                }
            }
        }

        /// <summary>
        /// Same condition as the ModeSwitchedAck getter, so the timeout cell is editable only while
        /// an acknowledgement exists.
        /// </summary>
        public bool TimeoutEnabled => this.comSpec != null && this.comSpec.ModeSwitchedAck.Value != null;

        internal override object GetComSpec()
        {
            return this.comSpec;
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                this.comSpec = this.port.CreateOrGetModeSwitchSenderComSpec(this.modeDeclarationGroup);
            }
            else
            {
                // Deletes the model element, then clears the reference so every getter falls back
                // to null or false.
                this.comSpec.Delete();
                this.comSpec = null;
            }
        }

        /// <summary>
        /// Returns the mode declaration group the ComSpec is pointing to
        /// </summary>
        protected internal override IIdentifiable GetInterfaceElement()
        {
            return this.modeDeclarationGroup;
        }

        public override void Dispose()
        {
            // Drops references only, and the model element is not deleted.
            this.comSpec = null;
            this.modeDeclarationGroup = null;
        }

        internal override void RevalidateAfterSubDialog()
        {
            // Discards any entered timeout text so the next read shows the model value, or null if
            // the ComSpec is forgotten below.
            this.timeout = null;
            if (this.comSpec != null)
            {
                // See if the ComSpec is still valid
                if (this.comSpec.CheckThis(null) == false)
                {
                    // forget the invalid ComSpec
                    this.comSpec = null;
                }
            }

            // Force revalidation of binding
            this.OnPropertyChanged(string.Empty);
        }
    }
}
