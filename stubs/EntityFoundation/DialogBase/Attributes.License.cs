// Stand-in for the host application's dialog attributes
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes): not part of this project.
namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes
{
    public partial class LicenseAttribute
    {
        /// <summary>The host's default licence.</summary>
        public LicenseAttribute()
        {
        }
    }
}
