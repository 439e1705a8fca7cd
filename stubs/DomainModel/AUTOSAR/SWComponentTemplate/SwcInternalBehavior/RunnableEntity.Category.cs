// Stand-in for the host application's domain model (the category of a runnable entity): not part of this project.
using System.Linq;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>The host's category of a runnable, from the points it has.</summary>
    internal static class RunnableCategoryExtension
    {
        /// <summary>"2" when it waits (a wait point or a synchronous server call), "1B" when it accesses data or servers explicitly, else "1A".</summary>
        public static string RunnableCategory(IRunnableEntity runnable)
        {
            if (runnable.WaitPoints.Any() || runnable.ServerCallPoints.OfType<ISynchronousServerCallPoint>().Any())
            {
                return "2";
            }

            bool explicitAccess = runnable.DataSendPoints.Any() || runnable.DataReceivePointByValues.Any() || runnable.DataReceivePointByArguments.Any()
                                  || runnable.ServerCallPoints.Any();
            return explicitAccess ? "1B" : "1A";
        }
    }
}
