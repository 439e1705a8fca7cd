using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.CommonStructure.TriggerDeclaration
{
    /// <summary>
    /// Class representing the ViewModel for the single instance of the element.
    /// It connects a view with a model and implements the properties that are bound to XAML.
    /// </summary>
    [EntityType(typeof(ITrigger))]
    [License(LicenseType.ProductionCode)]
    public class TriggerViewModel : NamedEntityPropertyViewModel<ITrigger, TriggerView>
    {
        #region Properties and Fields

        #region GENERIC

        #region isServiceInterfaceOwner

        public bool IsServiceInterfaceOwner
        {
            // True only when the trigger is owned directly by a service interface; other owners
            // give false.
            get { return Element.Owner is IServiceInterface; }
        }
        #endregion

        #endregion

        public SwImplPolicyEnum[] AllowedSwImplPolicys
        {
            get { return allowedSwImplPolicys; }
        }

        /// <summary>
        /// Only these two policies are offered in the selection list, even if the enum defines
        /// more.
        /// </summary>
        private readonly SwImplPolicyEnum[] allowedSwImplPolicys = new[]
        {
            SwImplPolicyEnum.STANDARD,
            SwImplPolicyEnum.QUEUED
        };

        public SwImplPolicyEnum SwImplPolicy
        {
            get { return Element.SwImplPolicy.Value; }

            set
            {
                Element.SwImplPolicy.TrySet(value);
                OnPropertyChanged(nameof(SwImplPolicy));
            }
        }

        /// <summary>
        /// gets the formatted data type string representation instead of the actual property because the "TriggerPeriodGetter" and the "TriggerPeriodSetter"
        /// have to work together
        /// </summary>
        public string TriggerPeriodName
        {
            get
            {
                // A missing trigger period is shown as an empty string instead of null.
                if (Element.TriggerPeriod.Value == null)
                {
                    return string.Empty;
                }

                return Element.TriggerPeriod.Value.ToString();
            }
        }

        /// <summary>
        /// get/set the code factor which is separated from the TriggerPeriod because the "TriggerPeriodGetter" and the "TriggerPeriodSetter"
        /// have to work together
        /// </summary>
        public int? CseCodeFactor
        {
            get
            {
                if (Element.TriggerPeriod.Value == null)
                {
                    return null;
                }

                return Element.TriggerPeriod.Value.CseCodeFactor.Value;
            }

            set
            {
                if (Element.TriggerPeriod.Value == null)
                {
                    // Setting code or factor on a trigger without a period first creates the
                    // period entity, so editing either field alone is enough to create it.
                    Element.TriggerPeriod.TrySetNew(out IMultidimensionalTime newTriggerPeriod, true);
                }

                // Notification is raised only when the period exists and the model accepts the
                // value; a refused value leaves the view showing the previous one.
                if (Element.TriggerPeriod.Value != null && Element.TriggerPeriod.Value.CseCodeFactor.TrySet(value))
                {
                    OnPropertyChanged(nameof(CseCodeFactor));
                }
            }
        }

        /// <summary>
        /// gets/sets the code which is separated from the TriggerPeriod because the "TriggerPeriodGetter" and the "TriggerPeriodSetter"
        /// have to work together
        /// </summary>
        public uint? CseCode
        {
            get
            {
                if (Element.TriggerPeriod.Value == null)
                {
                    return null;
                }

                return Element.TriggerPeriod.Value.CseCode.Value;
            }

            set
            {
                if (Element.TriggerPeriod.Value == null)
                {
                    Element.TriggerPeriod.TrySetNew(out IMultidimensionalTime newTriggerPeriod, true);
                }

                if (Element.TriggerPeriod.Value != null && Element.TriggerPeriod.Value.CseCode.TrySet(value))
                {
                    OnPropertyChanged(nameof(CseCode));
                }
            }
        }

        #endregion Properties and Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerViewModel"/> class.
        /// </summary>
        public TriggerViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 340;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 440d;
        }

        #region Attach Event Handler

        /// <summary>
        /// optional method which is called by the AddIn to trigger some task before the dialog is opened
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            AddEntityPropertyChangedEvent(false);

            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// optional method which is called by the AddIn to trigger some task before the dialog is closed
        /// </summary>
        public override void BeforeClosingDialog()
        {
            AddEntityPropertyChangedEvent(true);

            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();

            //refresh all at the same time
            OnPropertyChanged(string.Empty);
        }

        #endregion
    }
}
