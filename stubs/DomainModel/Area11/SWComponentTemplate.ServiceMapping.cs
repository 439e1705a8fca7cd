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

        /// <summary>Sets the dependency up for the NV block use case (its role assignments and needs).</summary>
        ElementCheckResult TryCreateNvRamUseCase(NvRamUseCaseEnum useCase);

        /// <summary>The NV block use case the dependency is set up for; <paramref name="repairMessage"/> tells what is amiss.</summary>
        NvRamUseCaseEnum GetNvRamUseCase(out string repairMessage);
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
        /// <summary>Types the port by the interface; with <paramref name="checkCompatibility"/> the host checks the port's connections first.</summary>
        ElementCheckResult TrySetInterface(IPortInterface portInterface, bool checkCompatibility);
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
