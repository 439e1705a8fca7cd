/*
 * Presents a delegation connector as display values: an icon, its name, its description, the
 * mapped element's name, the outer port's name, and the inner port as "component.port". Every
 * getter reads the wrapped Element afresh. The inner port reference can be either a provided-port
 * or a required-port reference, so InnerPortIref tests both concrete reference kinds.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems
{
  public class DelegationSwConnectorWrapper : ElementWrapperBase<IDelegationSwConnector>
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
    public string OuterPortRef
    {
      get
      {
        // A missing outer port gives an empty string, not the placeholder text that InnerPortIref
        // uses.
        if (base.Element.OuterPortRef.Value == null)
          return string.Empty;
        return base.Element.OuterPortRef.Value.ShortName.Value;
      }
    }

    [WrapperProperty]
    public string InnerPortIref
    {
      get
      {
        if (base.Element.InnerPortIref.Value != null)
        {
          // The placeholders stay when a part is absent, or when the reference is neither kind
          // tested below; the latter gives "~MissingComponent~.~MissingPort~".
          string str1 = "~MissingComponent~";
          string str2 = "~MissingPort~";
          IPortInCompositionTypeInstanceRef iportInCompositionTypeInstanceRef = base.Element.InnerPortIref.Value;
          IPPortInCompositionInstanceRef compositionInstanceRef = iportInCompositionTypeInstanceRef as IPPortInCompositionInstanceRef;
          if (compositionInstanceRef != null)
          {
            if (compositionInstanceRef.ContextComponentRef.Value != null)
              str1 = compositionInstanceRef.ContextComponentRef.Value.ShortName.Value;
            if (compositionInstanceRef.TargetPPortRef.Value != null)
              str2 = compositionInstanceRef.TargetPPortRef.Value.ShortName.Value;
          }
          // This is checked separately rather than as an else branch, so if the reference
          // implements both interfaces, the required-port values overwrite those set above.
          IRPortInCompositionInstanceRef instanceRef = iportInCompositionTypeInstanceRef as IRPortInCompositionInstanceRef;
          if (instanceRef != null)
          {
            if (instanceRef.ContextComponentRef.Value != null)
              str1 = instanceRef.ContextComponentRef.Value.ShortName.Value;
            if (instanceRef.TargetRPortRef.Value != null)
              str2 = instanceRef.TargetRPortRef.Value.ShortName.Value;
          }
          // For example, context "Sub" with required port "In" gives "Sub.In".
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
        // Shows only the mapped element's short name, or an empty string when nothing is mapped.
        if (base.Element.MappingRef.Value != null)
          return base.Element.MappingRef.Value.ShortName.Value;
        return string.Empty;
      }
    }
  }
}
