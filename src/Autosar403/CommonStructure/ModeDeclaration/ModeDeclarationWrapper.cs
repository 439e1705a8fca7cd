/*
 * Wraps a mode declaration element so that its icon, short name, numeric value and description are
 * exposed as flat read-only properties marked with WrapperProperty.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration;


public class ModeDeclarationWrapper : ElementWrapperBase<IModeDeclaration>
{
    [WrapperProperty(Header = "")]
    public ImageSource Image => Element.ActualWpfImage.Source;

    [WrapperProperty]
    public string ShortName => Element.ShortName.Value;

    /// <summary>
    /// Each read goes through to the element, so the nullable value reflects the element's current
    /// state and is never a stored copy.
    /// </summary>
    [WrapperProperty]
    public uint? Value => Element.Value.Value;

    [WrapperProperty]
    public string Desc => Element.SdDescription.Value;
}
