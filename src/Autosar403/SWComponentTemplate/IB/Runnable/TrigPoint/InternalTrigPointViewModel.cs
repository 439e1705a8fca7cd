/*
 * Backs the dialog for an IInternalTriggeringPoint. It exposes the element's SwImplPolicy for
 * editing and restricts the values offered in the view to OVERWRITE and STANDARD.
 * BeforeOpeningDialog calls AddEntityPropertyChangedEvent with removeProperty false before the
 * base preparation, and BeforeClosingDialog calls it with removeProperty true before the base
 * closing, so the two calls form a pair around the dialog's lifetime.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.Runnable.TrigPoint
{
    /// <summary>
    /// View model of the internal triggering point dialog.
    /// </summary>
    [EntityType(typeof(IInternalTriggeringPoint))]
    [License(torneTec.SystemDesk.Components.LicenseType.MassProduction)]
    public class InternalTrigPointViewModel : NamedEntityPropertyViewModel<IInternalTriggeringPoint, InternalTrigPointView>
    {
        /// <summary>
        /// SwImplPolicy
        /// </summary>
        public SwImplPolicyEnum SwImplPolicy
        {
            get => base.Element.SwImplPolicy.Value;
            set 
            {
                // The notification is raised even when TrySet rejects the value; because the
                // getter reads the model, the control then snaps back to the value actually
                // stored.
                base.Element.SwImplPolicy.TrySet(value);
                OnPropertyChanged("SwImplPolicy");
            }
        }

        /// <summary>
        /// Only these two policies are offered in the view, although the getter can still report
        /// any other value stored in the model.
        /// </summary>
        private SwImplPolicyEnum[] allowedSwImplPolicies = new[]
        {
            SwImplPolicyEnum.OVERWRITE,
            SwImplPolicyEnum.STANDARD,
        };
        /// <summary>
        /// Allowed SwImplPolicy
        /// </summary>
        public SwImplPolicyEnum[] AllowedSwImplPolicies => allowedSwImplPolicies;

        public InternalTrigPointViewModel()
        {
            // Identifiers are assigned as they stand; no minimum dialog height is set here.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 2300;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        /// <summary>
        /// on Adding PropertyChanged Event
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            AddEntityPropertyChangedEvent(removeProperty: false);
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// on removing PropertyChanged Event
        /// </summary>
        public override void BeforeClosingDialog()
        {
            AddEntityPropertyChangedEvent(removeProperty: true);
            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            // Every binding is refreshed before the base handles the tab switch, the reverse of
            // the order used in the array data type view model.
            OnPropertyChanged("");
            base.OnSelectedTabChange();
        }
    }
}
