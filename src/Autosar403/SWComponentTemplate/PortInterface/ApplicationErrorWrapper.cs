/*
 * Exposes an application error as read-only properties marked with WrapperPropertyAttribute, read
 * live from the element: icon, short name, error code under the header "Error Code", and
 * description.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Windows;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    public class ApplicationErrorWrapper : ElementWrapperBase<IApplicationError>
    {

        /// <summary>
        /// The header is empty, so this property carries no title text.
        /// </summary>
        [WrapperPropertyAttribute(Header = "")]
        public ImageSource Image
        {
            get
            {
                // The element is cast to IContainsIcons, IReferrable or IIdentifiable in these
                // getters; one that lacks the interface throws InvalidCastException.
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


        [WrapperPropertyAttribute(Header = "Error Code")]
        public int? ErrorCode
        {
            get
            {
                return Element.ErrorCode.Value;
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
