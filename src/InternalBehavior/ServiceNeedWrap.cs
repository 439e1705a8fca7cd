/*
 * Exposes a wrapped service dependency as display strings: icon, short name, the kind of service
 * need and description. Every string getter replaces a null value with an empty string, so the
 * displayed text is never null.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    public class ServiceNeedWrap : ElementWrapperBase<ISwcServiceDependency>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value != null ? Element.ShortName.Value : string.Empty;
            }
        }

        [WrapperProperty]
        public string ServiceNeeds
        {
            get
            {
                // Shows the element type of the referenced service need, not its name.
                return Element.ServiceNeeds.Value != null ? Element.ServiceNeeds.Value.ElementType : string.Empty;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value != null ? Element.SdDescription.Value : string.Empty;
            }
        }
    }
}
