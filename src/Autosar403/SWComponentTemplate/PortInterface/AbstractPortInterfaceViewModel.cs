/*
 * Base view model for port interface dialogs. It exposes the service flag and the service kind of
 * the edited interface, and wires entity change events around the dialog's lifetime.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    public abstract class AbstractPortInterfaceViewModel<TInterface, TDialog> : NamedEntityPropertyViewModel<TInterface, TDialog>
        where TInterface : IPortInterface
        where TDialog : BaseView, new()
    {

        /// <summary>
        /// Tri-state. Null clears the flag. True or false reuses the existing variation point, or
        /// creates one with SetNew(false), and then writes the value. The getter reports the
        /// variation point's calculated value, or null when there is no element or no point.
        /// </summary>
        public bool? IsService
        {
            get
            {
                return Element?.IsService.Value?.CalculatedValue();
            }
            set
            {
                if (value == null)
                {
                    Element.IsService.Clear();
                }
                else
                {
                    // get or create IBooleanValueVariationPoint
                    var vp = Element.IsService.Value;
                    if (vp == null)
                    {
                        vp = Element.IsService.SetNew(false);
                    }

                    vp.TrySetValue((bool)value);
                }
                OnPropertyChanged();
            }
        }


        public ServiceProviderEnum ServiceKind
        {
            get
            {
                return Element.ServiceKind.Value;
            }

            set
            {
                Element.ServiceKind.TrySet(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// AddEntityPropertyChangedEvent is called with false before opening and with true before
        /// closing, each time ahead of the base handler.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            this.AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }
        public override void BeforeClosingDialog()
        {
            this.AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }
    }
}
