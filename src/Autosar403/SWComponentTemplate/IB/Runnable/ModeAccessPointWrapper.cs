/*
 * Adapts an IModeAccessPoint to four read-only string columns marked with WrapperProperty. Port
 * and ModeDeclaration come from the element's ModeGroupIref, using its context port and target
 * mode group. ShortName and Desc come from the element's Ident. Each getter falls back to an empty
 * string when the reference it reads is missing, so the table never has to handle a null
 * reference.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.Runnable
{
    /// <summary>
    /// Wrapper for <see cref="torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IModeAccessPoint"/>
    /// </summary>
    public class ModeAccessPointWrapper : torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.ElementWrapperBase<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IModeAccessPoint>
    {
        /// <summary>
        /// Gets the Port of wrapped element
        /// </summary>
        [torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.WrapperProperty]
        public string Port
        {
            get
            {
                // Both the instance reference and its context port must be present; GetContextPort
                // is then called a second time to read the name.
                if (base.Element.ModeGroupIref.Value != null && base.Element.ModeGroupIref.Value.GetContextPort() != null)
                {
                    return base.Element.ModeGroupIref.Value.GetContextPort().ShortName.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Mode Declaration of wrapped element
        /// </summary>
        [torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.WrapperProperty]
        public string ModeDeclaration
        {
            get
            {
                // The same two-step check applies to the target mode group, which supplies the
                // mode declaration name.
                if (base.Element.ModeGroupIref.Value != null && base.Element.ModeGroupIref.Value.GetTargetModeGroup() != null)
                {
                    return base.Element.ModeGroupIref.Value.GetTargetModeGroup().ShortName.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Short Name of wrapped element
        /// </summary>
        [torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.WrapperProperty(Header = "[Short Name]")]
        public string ShortName
        {
            get
            {
                // Without an Ident, both ShortName and Desc show an empty string.
                if (base.Element.Ident.Value != null)
                {
                    return base.Element.Ident.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Desc of wrapped element
        /// </summary>
        [torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.WrapperProperty(Header = "[Desc]")]
        public string Desc
        {
            get
            {
                if (base.Element.Ident.Value != null)
                {
                    return base.Element.Ident.Value.SdDescription.Value;
                }
                return string.Empty;
            }
        }
    }
}
