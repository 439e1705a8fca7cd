/*
 * Shows one invalidation policy through three read-only properties read from the wrapped Element:
 * its image, the short name of the referenced data element, and the handle-invalid value converted
 * to a name by GeneralHelper.GetEnumName.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;

public class InvalidationPolicyWrapper : ElementWrapperBase<IInvalidationPolicy>
{
    [WrapperProperty( Header = "")]
    public ImageSource Image { get { return Element.ActualWpfImage.Source; } }
    /// <summary>
    /// An unset data element reference gives an empty string instead of dereferencing null.
    /// </summary>
    [WrapperProperty( Header = "Data Element Ref")]
    public string DataElementRef { get { return Element.DataElementRef.Value != null ? Element.DataElementRef.Value.ShortName.Value : string.Empty;} }

    [WrapperProperty( Header = "Handle Invalid")]
    public string HandleInvalid { get { return GeneralHelper.GetEnumName(Element.HandleInvalid.Value); } }
}
