// Stand-in for the host application's data type helpers: not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.SWComponentTemplate.Datatype
{
    /// <summary>The outcome of an automatic assignment of implementation data types.</summary>
    public partial class AutoAssignmentReport
    {
        /// <summary>The message that tells what was assigned.</summary>
        public RawMessage MessageRoot { get; set; }

        /// <summary>How many maps were left without an implementation data type.</summary>
        public int UnassignedCount { get; set; }

        /// <summary>A warning about implementation data types unfit for an automatic assignment; null when all are fit
        /// (the stand-in knows no unfit type).</summary>
        public static RawMessage TestIdtQuality(IEnumerable<IImplementationDataType> implementationDataTypes)
        {
            return null;
        }
    }
}
