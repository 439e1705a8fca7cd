/*
 * Adapts a data-type model element into grid rows that show its icon, short name, element type and
 * description. ShortName and Desc pass the element's values through unchanged, with no
 * empty-string fallback.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.IncludedDataTypeSet
{
    public class AutosarDataTypeWrapper : ElementWrapperBase<IAutosarDataType>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image => Element.ActualWpfImage.Source;
        [WrapperProperty]
        public string ShortName => Element.ShortName.Value;
        [WrapperProperty]
        public string Type => Element.ElementType;
        [WrapperProperty]
        public string Desc => Element.SdDescription.Value;
    }
}
