/*
 * Exposes an exclusive area's short name and description as two read-only string properties. Each
 * getter reads the wrapped element's Value afresh on every access, so nothing is cached and no
 * reference is followed.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
    using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.InternalBehavior;

    public class ExclusiveAreaWrap : ElementWrapperBase<IExclusiveArea>
    {
        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return base.Element.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return base.Element.Description.Value;
            }
        }
    }
}
