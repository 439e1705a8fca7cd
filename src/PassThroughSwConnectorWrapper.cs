/*
 * Presents a pass-through connector as display values: an icon, its name, its description, the
 * mapped element's name, and the names of its provided and required outer ports. Each getter reads
 * the wrapped Element afresh. Each port is shown by its own short name with no component prefix.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems
{
  public class PassThroughSwConnectorWrapper : ElementWrapperBase<IPassThroughSwConnector>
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
    public string ProvidedOuterPortRef
    {
      get
      {
        // The ?? means this getter never returns null, because both an absent reference and an
        // unnamed port give an empty string.
        if (base.Element.ProvidedOuterPortRef.Value != null)
          return base.Element.ProvidedOuterPortRef.Value.ShortName.Value ?? string.Empty;
        return string.Empty;
      }
    }

    [WrapperProperty]
    public string RequiredOuterPortRef
    {
      get
      {
        // Same null handling as the provided outer port.
        if (base.Element.RequiredOuterPortRef.Value != null)
          return base.Element.RequiredOuterPortRef.Value.ShortName.Value ?? string.Empty;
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

    [WrapperProperty]
    public string MappingRef
    {
      get
      {
        // Unlike the port getters, this name is not coalesced, so it is passed on as stored.
        if (base.Element.MappingRef.Value != null)
          return base.Element.MappingRef.Value.ShortName.Value;
        return string.Empty;
      }
    }
  }
}
