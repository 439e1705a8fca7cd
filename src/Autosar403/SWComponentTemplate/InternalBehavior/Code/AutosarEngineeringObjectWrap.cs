/*
 * Adapts an engineering-object model element into grid rows, showing its icon and three text
 * columns. Each text column turns a missing value into an empty string, so a row never shows null
 * text.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Code
{
    public class AutosarEngineeringObjectWrap : ElementWrapperBase<IAutosarEngineeringObject>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image => Element.ActualWpfImage.Source;
        /// <summary>
        /// The Header of an empty string on Image leaves the icon column without a caption, while
        /// these columns take their default header.
        /// </summary>
        [WrapperProperty]
        public string ShortLabel => Element.ShortLabel.Value ?? string.Empty;
        [WrapperProperty]
        public string Category => Element.Category.Value ?? string.Empty;
        [WrapperProperty]
        public string Domain => Element.Domain.Value ?? string.Empty;
    }
}
