/*
 * Wraps a port prototype so its image, short name, interface name and description can be shown as
 * columns, one per property marked with WrapperProperty. Each property reads the wrapped element
 * on every access, so it always shows the port's current state.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.AtomicSwComponent
{
    public class PortWrap : ElementWrapperBase<IPortPrototype>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image => Element.ActualWpfImage.Source;

        [WrapperProperty]
        public string ShortName => Element.ShortName.Value;

        [WrapperProperty]
        public string Interface
        {
            get
            {
                // Provided ports report the provided interface's short name; required ports report
                // the required interface's. An unresolved reference, or a port of neither kind,
                // gives an empty string rather than null.
                IPPortPrototype pPortPrototype = Element as IPPortPrototype;

                if (pPortPrototype != null)
                {
                    return pPortPrototype.ProvidedInterfaceTref.Value?.ShortName.Value ?? string.Empty;
                }

                IRPortPrototype rPortPrototype = Element as IRPortPrototype;

                if (rPortPrototype != null)
                {
                    return rPortPrototype.RequiredInterfaceTref.Value?.ShortName.Value ?? string.Empty;
                }

                return string.Empty;
            }
        }

        [WrapperProperty]
        public string Desc => Element.SdDescription.Value;
    }
}
