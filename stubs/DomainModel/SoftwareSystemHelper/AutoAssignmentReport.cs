// Stand-in for the host application's data type helpers: not part of this project.
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.SWComponentTemplate.Datatype
{
    /// <summary>The outcome of an automatic assignment of implementation data types.</summary>
    public partial class AutoAssignmentReport
    {
        /// <summary>The message that tells what was assigned.</summary>
        public RawMessage MessageRoot { get; set; }

        /// <summary>How many maps were left without an implementation data type.</summary>
        public int UnassignedCount { get; set; }
    }
}
