/*
 * Exposes an adaptive-platform application error as read-only properties marked with
 * WrapperPropertyAttribute: icon, short name, error code, error domain and description. Each is
 * read live from the element, with no caching.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    public class ApApplicationErrorWrapper : ElementWrapperBase<IApApplicationError>
    {

        [WrapperPropertyAttribute(Header = "")]
        public ImageSource Image
        {
            get
            {
                // Casts such as this one to IContainsIcons throw InvalidCastException when the
                // element lacks the interface, and the same holds for the IReferrable and
                // IIdentifiable casts.
                return ((IContainsIcons)Element).ActualWpfImage.Source;
            }
        }


        [WrapperPropertyAttribute]
        public string ShortName
        {
            get
            {
                return ((IReferrable)Element).ShortName.Value;
            }
        }


        [WrapperPropertyAttribute]
        public int? ErrorCode
        {
            get
            {
                return Element.ErrorCode.Value;
            }
        }

        [WrapperPropertyAttribute]
        public string ErrorDomainRef
        {
            get
            {
                // An error with no domain reference shows an empty string; otherwise the
                // referenced domain's short name is shown.
                if (Element.ErrorDomainRef.Value == null)
                {
                    return string.Empty;
                }

                return Element.ErrorDomainRef.Value.ShortName.Value;
            }
        }

        [WrapperPropertyAttribute]
        public string Desc
        {
            get
            {
                return ((IIdentifiable)Element).SdDescription.Value;
            }
        }
    }
}
