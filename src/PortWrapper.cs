/*
 * Presents a port prototype as display values: its icon and AUTOSAR type text, the icon and type
 * text of its interface, its name, the interface name, and its description. ImageText,
 * InterfaceImage and InterfaceImageText lack the WrapperProperty tag that the other properties
 * carry. The interface getters call GetInterface again on each read, twice when an interface
 * exists.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems
{
  public class PortWrapper : ElementWrapperBase<IPortPrototype>
  {
    [WrapperProperty(Header = "")]
    public ImageSource Image
    {
      get
      {
        return ((IContainsIcons)base.Element).ActualWpfImage.Source;
      }
    }

    public string ImageText
    {
      get
      {
        return ((IARObject)base.Element).AutosarType;
      }
    }

    public ImageSource InterfaceImage
    {
      get
      {
        // With no interface this yields null, whereas Interface below yields an empty string.
        if (base.Element.GetInterface() != null)
          return ((IContainsIcons)base.Element.GetInterface()).ActualWpfImage.Source;
        return null;
      }
    }

    public string InterfaceImageText
    {
      get
      {
        if (base.Element.GetInterface() != null)
          return ((IARObject)base.Element.GetInterface()).AutosarType;
        return null;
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
    public string Interface
    {
      get
      {
        // Shows the interface's short name, or an empty string when the port has none.
        if (base.Element.GetInterface() != null)
          return base.Element.GetInterface().ShortName.Value;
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
