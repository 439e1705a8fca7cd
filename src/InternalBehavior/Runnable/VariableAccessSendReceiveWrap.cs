/*
 * Presents an IVariableAccess element as read-only properties tagged with WrapperProperty, several
 * with a Header text. Each getter reads the wrapped element afresh on every call, so values follow
 * later edits of the element. Port, variable prototype, data type and direction all walk
 * AccessedVariable, then AutosarVariableIref, then one of its references. If any link in that
 * chain is null, they return an empty string instead of throwing.
 */
using System;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
  public class VariableAccessSendReceiveWrap : ElementWrapperBase<IVariableAccess>
  {
    
    [WrapperProperty(Header = "")]
    public ImageSource Image
    {
      get
      {
        return Element.ActualWpfImage.Source;
      }
    }

    [WrapperProperty]
    public string ShortName
    {
      get
      {
        return Element.ShortName.Value;
      }
    }

    [WrapperProperty]
    public string Port
    {
      get
      {
        // Each link is checked in order before it is dereferenced, so a missing accessed variable,
        // instance reference or port yields an empty string.
        if (Element.AccessedVariable.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value != null)
        {
          return Element.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value.ShortName.Value;
        }
        return string.Empty;
      }
    }

    [WrapperProperty(Header = "Variable Prototype")]
    public string TargetDataPrototypeRef
    {
      get
      {
        // Same chain as Port, but the last check is on the target prototype reference instead of
        // the port.
        if (Element.AccessedVariable.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
        {
          return Element.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value.ShortName.Value;
        }
        return string.Empty;
      }
    }

    [WrapperProperty(Header = "Data Type")]
    public string DataType
    {
      get
      {
        if (Element.AccessedVariable.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
        {
          // Only an IVariableDataPrototype carries TypeTref here; any other prototype kind, or one
          // with no type set, falls through to an empty string.
          var variableDataPrototype = Element.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value as global::torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype.IVariableDataPrototype;
          if (variableDataPrototype != null && variableDataPrototype.TypeTref.Value != null)
          {
            return variableDataPrototype.TypeTref.Value.ShortName.Value;
          }
        }
        return string.Empty;
      }
    }

    [WrapperProperty(Header = "Direction")]
    public string Direction
    {
      get
      {
        // The guard requires a target prototype, but the result depends on the port. A provided
        // port gives Send and a required port gives Receive. A null or other port gives an empty
        // string.
        if (Element.AccessedVariable.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value != null && Element.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
        {
          if (Element.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value is IPPortPrototype)
          {
            return "Send";
          }
          if (Element.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value is IRPortPrototype)
          {
            return "Receive";
          }
          return string.Empty;
        }
        return string.Empty;
      }
    }

    [WrapperProperty]
    public string Desc
    {
      get
      {
        return Element.Description.Value;
      }
    }
  }
}
