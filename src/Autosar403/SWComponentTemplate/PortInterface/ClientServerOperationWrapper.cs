/*
 * Exposes a client-server operation as read-only display properties, each tagged with
 * WrapperProperty and read straight from the wrapped Element on every get, so the values match the
 * model at the moment they are read.
 */
using System.Linq;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;

public class ClientServerOperationWrapper : ElementWrapperBase<IClientServerOperation>
{
    [WrapperProperty( Header = "")]
    public ImageSource Image { get { return Element.ActualWpfImage.Source; } }

    [WrapperProperty]
    public string ShortName { get { return Element.ShortName.Value; } }

    /// <summary>
    /// Collects each argument's short name, in the order of the argument collection, and passes the
    /// list to GeneralHelper.ToShortNames to build one string.
    /// </summary>
    [WrapperProperty]
    public string Arguments { get { return GeneralHelper.ToShortNames(Element.Arguments.Select(t => t.ShortName.Value).ToList()); } }

    [WrapperProperty( Header = "Possible Error Refs")]
    public string ApplicationErrors { get { return GeneralHelper.ToShortNames(Element.PossibleErrorRefs.Select(t => t.ShortName.Value).ToList()); } }

    [WrapperProperty]
    public string Desc { get { return Element.SdDescription.Value; } }

}
