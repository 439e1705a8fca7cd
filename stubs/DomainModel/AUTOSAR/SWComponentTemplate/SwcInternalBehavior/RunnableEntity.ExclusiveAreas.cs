// Stand-in for the host application's domain model (the exclusive area references of a runnable): not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public static partial class RunnableEntityExclusiveAreaExtension
    {
        /// <summary>Adds a reference to an area the runnable can enter.</summary>
        public static ElementCheckResult AddCanEnterExclusiveArea(this IRunnableEntity runnable, IExclusiveArea exclusiveArea)
        {
            return runnable.CanEnters.TryAdd(exclusiveArea);
        }

        /// <summary>Adds a reference to an area the runnable runs inside.</summary>
        public static ElementCheckResult AddRunsInsideExclusiveArea(this IRunnableEntity runnable, IExclusiveArea exclusiveArea)
        {
            return runnable.RunsInsides.TryAdd(exclusiveArea);
        }

        /// <summary>Removes every reference to the area from the areas the runnable can enter.</summary>
        public static ElementCheckResult RemoveCanEnterExclusiveArea(this IRunnableEntity runnable, IExclusiveArea exclusiveArea)
        {
            return RemoveAll(runnable.CanEnters, exclusiveArea);
        }

        /// <summary>Removes every reference to the area from the areas the runnable runs inside.</summary>
        public static ElementCheckResult RemoveRunsInsideExclusiveArea(this IRunnableEntity runnable, IExclusiveArea exclusiveArea)
        {
            return RemoveAll(runnable.RunsInsides, exclusiveArea);
        }

        /// <summary>Removes from <paramref name="references"/> each area already in <paramref name="referencedExclusiveAreas"/> (and adds the others to it).</summary>
        public static void RemoveDuplicateExclusiveAreaReferences(this IRunnableEntity runnable, ICreateableListDescriptor<IExclusiveArea> references, HashSet<IExclusiveArea> referencedExclusiveAreas)
        {
            foreach (IExclusiveArea duplicate in references.Where(area => !referencedExclusiveAreas.Add(area)).ToList())
            {
                references.Remove(duplicate);
            }
        }

        private static ElementCheckResult RemoveAll(ICreateableListDescriptor<IExclusiveArea> references, IExclusiveArea exclusiveArea)
        {
            while (references.Remove(exclusiveArea))
            {
            }

            return ElementCheckResult.Empty;
        }
    }
}
