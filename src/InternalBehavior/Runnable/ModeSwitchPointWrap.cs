/*
 * Presents a mode switch point as an icon and four string properties, all tagged with
 * WrapperProperty and read from the wrapped Element on every call. Port and ModeDeclarationGroup
 * both go through the element's mode group instance reference and yield empty text when any link
 * along the way is null.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;

public class ModeSwitchPointWrap : ElementWrapperBase<IModeSwitchPoint>
{
    [WrapperProperty(Header="")]
    public ImageSource Image 
    {
        get 
        {
            // Requires the element to implement IContainsIcons; the explicit cast throws
            // InvalidCastException otherwise.
            return ((IContainsIcons)Element).ActualWpfImage.Source;
        }
    }
    [WrapperProperty]
    public string ShortName
    { 
        get 
        {
            return base.Element.ShortName.Value;
        } 
    }
    [WrapperProperty]
    public string Port 
    { 
        get 
        {
            // Read once into a local so the null check and the lookup use the same reference.
            var modeGroupIref = Element.ModeGroupIref.Value;
            if(modeGroupIref != null && modeGroupIref.ContextPPortRef.Value != null)
                return modeGroupIref.ContextPPortRef.Value.ShortName.Value;
            return string.Empty ;
        }
    }

    [WrapperProperty]
    public string ModeDeclarationGroup
    {
        get 
        {
            var modeGroupIref = Element.ModeGroupIref.Value;
            // All three links must be set; for example, a mode group reference whose TypeTref is
            // null still gives empty text.
            if (modeGroupIref != null  && 
                modeGroupIref.TargetModeGroupRef.Value != null &&
                modeGroupIref.TargetModeGroupRef.Value.TypeTref.Value != null)
                return modeGroupIref.TargetModeGroupRef.Value.TypeTref.Value.ShortName.Value;
            return string.Empty;
        }
    }

    [WrapperProperty]
    public string Desc
    {
        get 
        { 
            return base.Element.SdDescription.Value;
        }
    }
}
