// Stand-in for the host application's domain model (AUTOSAR value specifications): not part of this project.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants
{
    /// <summary>A value given in the internal (numerical) form.</summary>
    public partial interface INumericalValueSpecification : IValueSpecification
    {
    }

    /// <summary>A value given in the physical (application) form.</summary>
    public partial interface IApplicationValueSpecification : IValueSpecification
    {
    }

    public static partial class ValueSpecificationDescriptorExtensions
    {
        /// <summary>Replaces the value by a new, empty numerical value specification.</summary>
        public static INumericalValueSpecification SetNewNumericalValueSpecification(this IPropertyDescriptor<IValueSpecification> descriptor)
        {
            return SetNew<INumericalValueSpecification>(descriptor);
        }

        /// <summary>Replaces the value by a new, empty application value specification.</summary>
        public static IApplicationValueSpecification SetNewApplicationValueSpecification(this IPropertyDescriptor<IValueSpecification> descriptor)
        {
            return SetNew<IApplicationValueSpecification>(descriptor);
        }

        private static T SetNew<T>(IPropertyDescriptor<IValueSpecification> descriptor)
            where T : class, IValueSpecification
        {
            T value = ElementFactory.CreateOwned<T>((descriptor as PropertyDescriptor<IValueSpecification>)?.Owner);
            descriptor.Set(value);
            return value;
        }
    }
}
