/*
 * Exposes an IAutosarEngineeringObject through two read-only properties marked with
 * WrapperProperty, the image one with an empty header. Both getters read the wrapped element on
 * every access, so nothing is cached here.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation
{
    public class AutosarEngineeringObjectElementWrap : ElementWrapperBase<IAutosarEngineeringObject>
    {
        [WrapperProperty(Header = "")]
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                return this.Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortLabel
        {
            get
            {
                return base.Element.ShortLabel.Value;
            }
        }

    }
}
