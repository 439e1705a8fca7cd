/*
 * Dialog view model for an application error. It is registered for IApplicationError through
 * EntityType and tagged with the Fibex license type. Beyond the inherited named-entity handling,
 * it edits only the error code.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    [EntityType(typeof(IApplicationError))]
    [License(torneTec.SystemDesk.Components.LicenseType.Fibex)]
    public class ApplicationErrorViewModel : NamedEntityPropertyViewModel<IApplicationError, ApplicationErrorView>
    {
        public ApplicationErrorViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 400;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        public int? ErrorCode
        {
            get
            {
                return Element.ErrorCode.Value;
            }
            // TrySet's result is not checked. OnPropertyChanged fires either way, so the view
            // re-reads whatever value the element now holds.
            set
            {
                Element.ErrorCode.TrySet(value);
                OnPropertyChanged();
            }
        }




    }
}
