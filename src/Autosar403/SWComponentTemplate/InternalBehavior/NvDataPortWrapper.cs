/*
 * Exposes a port prototype's image, short name and interface name as read-only properties. Each
 * value is read from the wrapped element every time it is fetched, so nothing is cached. The
 * WrapperProperty attributes mark these properties for the wrapper base, and the image property
 * gets an empty header.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;

public class NvDataPortWrapper : ElementWrapperBase<IPortPrototype>
{
    [WrapperProperty(Header = "")]
    [SuppressMessage("PR Issue", "PR960:Property changed event is missing", Justification = "False Positive")]
    public ImageSource Image => Element.ActualWpfImage.Source;

    [WrapperProperty]
    [SuppressMessage("PR Issue", "PR960:Property changed event is missing", Justification = "False Positive")]
    public string ShortName => Element.ShortName.Value;

    [WrapperProperty]
    [SuppressMessage("PR Issue", "PR960:Property changed event is missing", Justification = "False Positive")]
    public string InterfaceName
    {
        get
        {
            var portInterface = Element.GetInterface();
            if (portInterface != null)
            {
                return portInterface.ShortName.Value;
            }

            // A port with no interface gives an empty string here, so ShortName is never read on a
            // null interface.
            return string.Empty;
        }
    }
}
