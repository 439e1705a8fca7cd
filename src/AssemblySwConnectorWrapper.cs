/*
 * Presents an assembly connector as flat display values: an icon, its name, its description, the
 * mapped element's name, and each connected end as "component.port" text. Every getter reads the
 * wrapped Element from ElementWrapperBase on each access, so the values match the model at read
 * time and this class caches nothing.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems
{
  public class AssemblySwConnectorWrapper : ElementWrapperBase<IAssemblySwConnector>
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
    public string ProviderIref
    {
      get
      {
        // A null reference yields an empty string. A reference with a missing part keeps a
        // placeholder for that part: context "Ctrl" with port "Out" gives "Ctrl.Out", and with no
        // port it gives "Ctrl.~MissingPort~".
        if (base.Element.ProviderIref.Value != null)
        {
          string str1 = "~MissingComponent~";
          if (base.Element.ProviderIref.Value.ContextComponentRef.Value != null)
            str1 = base.Element.ProviderIref.Value.ContextComponentRef.Value.ShortName.Value;
          string str2 = "~MissingPort~";
          if (base.Element.ProviderIref.Value.TargetPPortRef.Value != null)
            str2 = base.Element.ProviderIref.Value.TargetPPortRef.Value.ShortName.Value;
          return str1 + "." + str2;
        }
        return string.Empty;
      }
    }

    [WrapperProperty]
    public string RequesterIref
    {
      get
      {
        // Same scheme as the provider end, but it reads the required port (TargetRPortRef) instead
        // of the provided one.
        if (base.Element.RequesterIref.Value != null)
        {
          string str1 = "~MissingComponent~";
          if (base.Element.RequesterIref.Value.ContextComponentRef.Value != null)
            str1 = base.Element.RequesterIref.Value.ContextComponentRef.Value.ShortName.Value;
          string str2 = "~MissingPort~";
          if (base.Element.RequesterIref.Value.TargetRPortRef.Value != null)
            str2 = base.Element.RequesterIref.Value.TargetRPortRef.Value.ShortName.Value;
          return str1 + "." + str2;
        }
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
        // Only the referenced element's short name is shown, not any qualified path.
        if (base.Element.MappingRef.Value != null)
          return base.Element.MappingRef.Value.ShortName.Value;
        return string.Empty;
      }
    }
  }
}
