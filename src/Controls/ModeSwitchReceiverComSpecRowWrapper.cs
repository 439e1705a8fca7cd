/*
 * Exposes one mode-switch receiver ComSpec, keyed by a port and a mode declaration group, as a
 * bindable grid row. The ComSpec is looked up at construction and may be null, in which case the
 * getters yield null. CreateComSpec creates or deletes it on demand. After a sub-dialog,
 * RevalidateAfterSubDialog forgets a ComSpec that fails its own check and notifies bindings so
 * every cell rereads.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

    public class ModeSwitchReceiverComSpecRowWrapper : ComSpecRowWrapper
    {
        /// <summary>
        /// Null when the port has no ComSpec for this group, and the getters treat that as no
        /// value.
        /// </summary>
        private IModeSwitchReceiverComSpec comSpec;
        private IModeDeclarationGroupPrototype modeDeclarationGroup;

        public ModeSwitchReceiverComSpecRowWrapper(IPortPrototype port, IModeDeclarationGroupPrototype mdg, ComSpecGridControlViewModel view)
            : base(port, view)
        {
            this.modeDeclarationGroup = mdg;
            // Only looks the ComSpec up, and CreateComSpec(true) is the path that calls
            // CreateOrGetModeSwitchReceiverComSpec.
            this.comSpec = port.GetModeSwitchReceiverComSpec(mdg);
        }

        public bool? EnhancedModeApi
        {
            // Null either when no ComSpec exists or when the attribute itself is unset.
            get => this.comSpec != null ? this.comSpec.EnhancedModeApi.Value : null;
            set => this.comSpec.EnhancedModeApi.TrySet(value);
        }

        public bool? SupportsAsynchronousModeSwitch
        {
            get => this.comSpec != null ? this.comSpec.SupportsAsynchronousModeSwitch.Value : null;
            set => this.comSpec.SupportsAsynchronousModeSwitch.TrySet(value);
        }

        internal override object GetComSpec()
        {
            return this.comSpec;
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                // Keyed by the same group passed at construction, so the row keeps pointing at the
                // same ComSpec.
                this.comSpec = this.port.CreateOrGetModeSwitchReceiverComSpec(this.modeDeclarationGroup);
            }
            else
            {
                // Deletes the model element first, then drops the reference so the getters report
                // no ComSpec.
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
            // Clears only the references, and the ComSpec element stays in the model.
            this.comSpec = null;
            this.modeDeclarationGroup = null;
        }

        internal override void RevalidateAfterSubDialog()
        {
            // A null ComSpec skips the check, but the change notification below is still raised.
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
