// Stand-in for the host application's domain model (the data type mapping sets an element refers to, and the
// application data types it uses): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IParameterSwComponentType
    {
        IARListDescriptor<IDataTypeMappingSet> DataTypeMappingRefs { get; }
    }

    /// <summary>The host's query of the application data types an element uses.</summary>
    public static class ApplicationDataTypeUsage
    {
        /// <summary>
        /// Adds each application data type that the element's descriptors hold, or those of the elements it owns
        /// and of the port interfaces and component types it refers to, and the same of <paramref name="behavior"/>
        /// when one is given.
        /// </summary>
        public static void GatherUsedApplicationDataTypes(this IIdentifiable element, HashSet<IApplicationDataType> types, IInternalBehavior behavior)
        {
            var visited = new HashSet<IBaseElement>();
            Gather(element, types, visited);
            Gather(behavior, types, visited);
        }

        private static void Gather(IBaseElement element, HashSet<IApplicationDataType> types, HashSet<IBaseElement> visited)
        {
            if (element == null || !visited.Add(element))
            {
                return;
            }

            foreach (object value in ElementFactory.Held(element))
            {
                if (value is IApplicationDataType type)
                {
                    types.Add(type);
                }
                else if (value is IBaseElement child && (child.Owner == element || child is IPortInterface || child is ISwComponentType))
                {
                    Gather(child, types, visited);
                }
            }
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

    public partial interface ICompositionSwComponentType
    {
        IARListDescriptor<IDataTypeMappingSet> DataTypeMappingRefs { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

    public partial interface INvBlockDescriptor
    {
        IARListDescriptor<IDataTypeMappingSet> DataTypeMappingRefs { get; }
    }
}
