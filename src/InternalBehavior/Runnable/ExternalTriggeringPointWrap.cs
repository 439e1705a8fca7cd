/*
 * Adapts an external triggering point for display as four read-only string properties, each tagged
 * with WrapperProperty. Every getter reads the wrapped Element on each call, and a missing
 * reference gives empty text rather than an exception.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;

public class ExternalTriggeringPointWrap : ElementWrapperBase<IExternalTriggeringPoint>
{
    [WrapperProperty]
    public string Port
    {
        get
        {
            // The instance reference must exist before its port reference is read; if either is
            // null, empty text is returned instead of throwing.
            if (Element.TriggerIref.Value != null && Element.TriggerIref.Value.ContextPPortRef.Value != null)
                return Element.TriggerIref.Value.ContextPPortRef.Value.ShortName.Value;
            else
                return string.Empty;    
        }

    }

    [WrapperProperty]
    public string Trigger
    {
        get
        {
            if (Element.TriggerIref.Value != null && Element.TriggerIref.Value.TargetTriggerRef.Value != null)
                return Element.TriggerIref.Value.TargetTriggerRef.Value.ShortName.Value;
            else
                return string.Empty;
        }

    }
    [WrapperProperty(Header = "[Short Name]")]
    public string ShortName
    {
        // TryGetShortName may yield null, which the null-coalescing operator turns into empty
        // text.
        get {return Element.TryGetShortName() ?? string.Empty;}
    }

    [WrapperProperty(Header = "[Desc]")]
    public string Desc
    {
        get
        {
            // Only Ident is null-checked; when it exists, its SdDescription value is returned as
            // stored.
            if (Element.Ident.Value != null)
                return Element.Ident.Value.SdDescription.Value;
            else
                return string.Empty;
        }
    }

}
