/*
 * Exposes a wrapped parameter data prototype as display values: icon, short name, data type name
 * and description. Only the data type guards against a missing value, returning an empty string
 * when no type reference is set; short name and description are passed through unchanged, so they
 * may be null.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    public class SharedParameterWrap : ElementWrapperBase<IParameterDataPrototype>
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
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty(Header = "Data Type")]
        public string DataType
        {
            get
            {
                // An unset type reference gives an empty string instead of dereferencing null.
                return Element.TypeTref.Value != null ? Element.TypeTref.Value.ShortName.Value : string.Empty;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value;
            }
        }
    }
}
