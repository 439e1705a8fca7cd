// Stand-in for the host application's property descriptors: not part of this project.
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    public static partial class PropertyDescriptorExtensions
    {
        extension<T>(IPropertyDescriptor<T> descriptor)
        {
            /// <summary>The name of the element's property that holds this descriptor.</summary>
            public string PropertyName
            {
                get
                {
                    object owner = (descriptor as PropertyDescriptor<T>)?.Owner;
                    return owner?.GetType().GetInterfaces()
                        .SelectMany(type => type.GetProperties())
                        .FirstOrDefault(property => property.GetIndexParameters().Length == 0
                                                    && property.PropertyType.IsInstanceOfType(descriptor)
                                                    && ReferenceEquals(property.GetValue(owner), descriptor))?.Name;
                }
            }
        }
    }
}
