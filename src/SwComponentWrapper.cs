/*
 * Presents a component prototype as display values: an icon, its name, its description, and the
 * short name of the component type referenced by TypeTref. Each value is read from the wrapped
 * Element on access.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems
{
  public class SwComponentWrapper : ElementWrapperBase<ISwComponentPrototype>
  {
    [WrapperProperty(Header = "")]
    public ImageSource Image
    {
      get
      {
        return ((IContainsIcons)base.Element).ActualWpfImage.Source;
      }
    }

    [WrapperProperty]
    public string ShortName
    {
      get
      {
        return ((DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable)base.Element).ShortName.Value;
      }
    }

    [WrapperProperty]
    public string TypeTref
    {
      get
      {
        // An unset type reference gives an empty string. Otherwise only the type's short name is
        // shown, not any qualified path.
        if (base.Element.TypeTref.Value != null)
          return base.Element.TypeTref.Value.ShortName.Value;
        return string.Empty;
      }
    }

    [WrapperProperty]
    public string Desc
    {
      get
      {
        return ((IIdentifiable)base.Element).SdDescription.Value;
      }
    }
  }
}
