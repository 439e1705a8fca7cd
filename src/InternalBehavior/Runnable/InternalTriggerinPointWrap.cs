/*
 * Presents an internal triggering point as three read-only strings tagged with WrapperProperty:
 * short name, description and implementation policy. Each is read straight from the wrapped
 * Element on every call.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;

public class InternalTriggerinPointWrap : ElementWrapperBase<IInternalTriggeringPoint>
{
    [WrapperProperty]
    public string ShortName
    {
        get 
        {
            return base.Element.ShortName.Value ;
        }
    }
    [WrapperProperty(Header ="Desc")]
    public string Desc
    {
        get 
        { 
             return base.Element.SdDescription.Value;
        }
    }
    [WrapperProperty(Header = "Sw Impl Policy")]
    public string SwImplPolicy
    { 
        get 
        {
            // The policy value is turned into text with ToString, so the display is whatever that
            // value's ToString yields.
            return Element.SwImplPolicy.Value.ToString();
        }
    }


}
