// Stand-in for the host application's property descriptors: not part of this project.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    public static partial class PropertyDescriptorExtensions
    {
        /// <summary>Sets the value; <paramref name="context"/> is the host's (the stand-in has none).</summary>
        public static ElementCheckResult TrySet<T>(this IPropertyDescriptor<T> descriptor, T value, object context)
        {
            return descriptor.TrySet(value);
        }
    }
}
