/*
 * Exposes an adaptive-platform application error set as read-only properties marked with
 * WrapperPropertyAttribute: icon, short name, referenced errors and description, each read live
 * from the element.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Linq;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    public class ApApplicationErrorSetWrapper : ElementWrapperBase<IApApplicationErrorSet>
    {
        [WrapperPropertyAttribute(Header = "")]
        public ImageSource Image
        {
            get
            {
                // The element is cast to IContainsIcons, so an element that does not implement it
                // throws InvalidCastException. The same holds for the IReferrable and
                // IIdentifiable casts below.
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

        [WrapperPropertyAttribute(Header = "Error Refs")]
        public string ApApplicationErrorRefs
        {
            get
            {
                // Takes the short name of each referenced error in reference order and lets
                // GeneralHelper.ToShortNames build one display string from that list.
                return GeneralHelper.ToShortNames(Element.ApApplicationErrorRefs.Select(t => t.ShortName.Value).ToList());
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
