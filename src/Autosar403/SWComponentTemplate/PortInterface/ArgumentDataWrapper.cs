/*
 * Wraps an argument data prototype as one grid row. Each WrapperProperty getter reads the wrapped
 * Element again on every access, so a row shows the model's current values and stores no copies.
 * The row has an icon, the short name, the impl policy and direction as one string, the data
 * type's short name and the description.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;

public class ArgumentDataWrapper : ElementWrapperBase<IArgumentDataPrototype>
{
    [WrapperProperty(Header = "")]
    public ImageSource Image => ((IContainsIcons)(object)base.Element).ActualWpfImage.Source;

    [WrapperProperty]
    public string ShortName => ((IReferrable)(object)this.Element).ShortName.Value;

    [WrapperProperty(Header = "Impl Policy/ Direction")]
    public string Direction => GeneralHelper.GetEnumName((object)base.Element.ServerArgumentImplPolicy.Value) + "/ " + GeneralHelper.GetEnumName((object)base.Element.Direction.Value);

    [WrapperProperty(Header = "Data Type")]
    public string DataType
    {
        get
        {
            // An unset type reference or a type with a null short name gives an empty string, so
            // the Data Type cell never receives null.
            if (((IAutosarDataPrototype)this.Element).TypeTref.Value != null && ((IReferrable)((IAutosarDataPrototype)this.Element).TypeTref.Value).ShortName.Value != null)
            {
                return ((IReferrable)((IAutosarDataPrototype)this.Element).TypeTref.Value).ShortName.Value;
            }
            return string.Empty;
        }
    }

    [WrapperProperty]
    public string Desc => ((IIdentifiable)(object)this.Element).SdDescription.Value;
}
