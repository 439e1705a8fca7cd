// Stand-in for the host application's domain model (the value a value specification stands for): not part of this project.
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants
{
    /// <summary>The host's resolution of a value specification.</summary>
    public static class ValueSpecificationExtension
    {
        /// <summary>The value this one stands for: itself, or the value of the constant a constant reference leads to (null when it leads nowhere).</summary>
        public static IValueSpecification GetResultingValue(this IValueSpecification value)
        {
            var seen = new HashSet<IValueSpecification>();
            while (value is IConstantReference reference && seen.Add(value))
            {
                value = reference.ConstantRef.Value?.ValueSpec.Value;
            }

            return value is IConstantReference ? null : value;
        }
    }
}
