// Stand-in for the host application's domain model (AUTOSAR service dependencies and NV block use cases):
// not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure
{
    /// <summary>The root of an AUTOSAR model.</summary>
    public partial interface IAutosar : IARObject
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>How an NV block of a service dependency is used (the host's use cases).</summary>
    public enum NvRamUseCaseEnum { Undefined, MirrorIf, PermanentRam, ProvidedSWC, TemporaryRam }

    /// <summary>A data type assigned to a service need in a role.</summary>
    public partial interface IRoleBasedDataTypeAssignment : IARObject
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.RoleBasedPortAssignmentSubtypes
{
    /// <summary>What the port of a role based port assignment may refer to.</summary>
    public partial interface IPortPrototypeRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IPortPrototype : SwcInternalBehavior.RoleBasedPortAssignmentSubtypes.IPortPrototypeRef
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

    public partial interface IAutosar
    {
        ICreateableListDescriptor<IARPackage> ArPackages { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public partial interface IARPackage
    {
        ICreateableListDescriptor<IARPackage> ArPackages { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    public partial interface ISwcServiceDependency
    {
        ICreateableListDescriptor<IRoleBasedPortAssignment> AssignedPorts { get; }
        ICreateableListDescriptor<IRoleBasedDataAssignment> AssignedDatas { get; }
        ICreateableListDescriptor<IRoleBasedDataTypeAssignment> AssignedDataTypes { get; }
    }

    public partial interface IRoleBasedDataTypeAssignment
    {
        IARPropertyDescriptor<string> Role { get; }
        IARPropertyDescriptor<IImplementationDataType> UsedImplementationDataTypeRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    public partial interface IPortPrototype
    {
        /// <summary>Types the port by the interface; <paramref name="reuse"/> is the host's.</summary>
        ElementCheckResult TrySetInterface(IPortInterface portInterface, bool reuse);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    public partial interface IParameterDataPrototype : SwcInternalBehavior.AutosarParameterRefSubtypes.ILocalParameterRef
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    using System.Linq;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

    public static partial class ElementNameHelper
    {
        /// <summary>A short name for a new element of <paramref name="owner"/>: <paramref name="baseName"/>, numbered when the owner has an element of that name.</summary>
        public static string CreateNewDefaultName(IBaseElement owner, string baseName)
        {
            var names = (owner?.OwnedEntities ?? Enumerable.Empty<IBaseElement>())
                .OfType<IReferrable>().Select(element => element.ShortName.Value).ToList();
            string name = baseName;
            for (int number = 1; names.Contains(name); number++)
            {
                name = baseName + "_" + number;
            }

            return name;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IBaseElement
    {
        /// <summary>Whether the element has been deleted from the model.</summary>
        bool IsDeleted { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.VariantBinding
{
    /// <summary>The values of the system constants a variant is computed with.</summary>
    public partial class BindingData
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

    public partial interface ISwcInternalBehavior
    {
        IARListDescriptor<IDataTypeMappingSet> DataTypeMappingRefs { get; }
    }

    /// <summary>The host's ways to make the service needs of a dependency.</summary>
    public static class ServiceNeedsDescriptorExtension
    {
        /// <summary>Makes NV block needs the service needs of the dependency.</summary>
        public static INvBlockNeeds SetNewNvBlockNeeds(this IPropertyDescriptor<IServiceNeeds> serviceNeeds, bool commitTransaction)
        {
            var needs = EntityFoundation.Core.ElementFactory.CreateOwned<INvBlockNeeds>((serviceNeeds as PropertyDescriptor<IServiceNeeds>)?.Owner);
            serviceNeeds.Set(needs as IServiceNeeds);
            return needs;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public static class PropertyDescriptorTryGetExtension
    {
        /// <summary>The value of the descriptor; false when it has none.</summary>
        public static bool TryGet<T>(this IPropertyDescriptor<T> descriptor, out T value)
        {
            value = descriptor.Value;
            return value != null;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;

    public partial interface INvBlockDescriptor
    {
        ICreateablePropertyDescriptor<INvBlockNeeds> NvBlockNeeds { get; }
        ICreateablePropertyDescriptor<IParameterDataPrototype> RomBlock { get; }
        IARPropertyDescriptor<ITimingEvent> TimingEventRef { get; }
        IARPropertyDescriptor<bool?> SupportDirtyFlag { get; }
        ICreateableListDescriptor<IRoleBasedPortAssignment> ClientServerPorts { get; }
    }
}
