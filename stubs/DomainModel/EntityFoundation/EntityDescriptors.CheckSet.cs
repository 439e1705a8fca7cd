// Stand-in for the host application's property descriptors: not part of this project.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    public partial interface IARPropertyDescriptor<T>
    {
        /// <summary>Whether <paramref name="value"/> may be set.</summary>
        ElementCheckResult CheckSet(T value);
    }

    internal partial class PropertyDescriptor<T>
    {
        /// <summary>The stand-in knows no rule against a value: every value may be set.</summary>
        public ElementCheckResult CheckSet(T value)
        {
            return ElementCheckResult.Empty;
        }
    }

    public static partial class PropertyDescriptorExtensions
    {
        /// <summary>Sets the value; <paramref name="context"/> is the host's (the stand-in has none).</summary>
        public static ElementCheckResult TrySet<T>(this IPropertyDescriptor<T> descriptor, T value, object context)
        {
            return descriptor.TrySet(value);
        }
    }
}
