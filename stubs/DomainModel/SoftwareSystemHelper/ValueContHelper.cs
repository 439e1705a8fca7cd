// Stand-in for the host application's value containers (the numbers of a value block or compound primitive and their
// dimensions): not part of this project.
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    /// <summary>Reads and writes the numbers kept in an application value's container.</summary>
    internal class ValueContHelper : IValueContHelper
    {
        private readonly IApplicationValueSpecification value;

        public ValueContHelper(IApplicationValueSpecification value)
        {
            this.value = value;
        }

        public int[] GetDimensions()
        {
            return value.SwArraysize.Value?.ToArray() ?? new int[0];
        }

        public ElementCheckResult TryGetValues(out double[] values)
        {
            values = value.SwValuesPhys.Value?.ToArray();
            return values != null && values.Length == Count(GetDimensions()) ? ElementCheckResult.Empty
                : ElementCheckResult.Fail("The values do not fill the dimensions of the value container.");
        }

        public ElementCheckResult TrySetValues(double[] values)
        {
            return TrySetValues(GetDimensions(), values);
        }

        public ElementCheckResult TrySetValues(int[] dimensions, double[] values)
        {
            if (values == null || values.Length != Count(dimensions))
            {
                return ElementCheckResult.Fail("The values do not fill the dimensions of the value container.");
            }

            value.SwArraysize.Set(dimensions.ToArray());
            value.SwValuesPhys.Set(values.ToArray());
            return ElementCheckResult.Empty;
        }

        private static int Count(int[] dimensions)
        {
            return dimensions.Length == 0 ? 0 : dimensions.Aggregate(1, (product, dimension) => product * dimension);
        }
    }
}
