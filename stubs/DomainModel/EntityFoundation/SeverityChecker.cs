// Stand-in for the host application's check results (torneTec.SystemDesk.DomainModel.EntityFoundation.Core):
// not part of this project.
namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The severity levels a check message is weighed against.</summary>
    public partial interface ISeverityChecker
    {
        public static class Severity
        {
            public const global::torneTec.SystemDesk.Core.Severity Error = global::torneTec.SystemDesk.Core.Severity.Error;
        }
    }
}
