// Stand-in for the host application's domain model (AUTOSAR software component internal behavior): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface ISwcInternalBehavior
    {
        ICreateableListDescriptor<ISwcExclusiveAreaPolicy> ExclusiveAreaPolicys { get; }
        ICreateableListDescriptor<IExclusiveArea> ExclusiveAreas { get; }
        ICreateableListDescriptor<IIncludedDataTypeSet> IncludedDataTypeSets { get; }
        ICreateableListDescriptor<ISwcServiceDependency> ServiceDependencys { get; }
        ICreateableListDescriptor<IVariationPointProxy> VariationPointProxys { get; }
        IARPropertyDescriptor<bool?> SupportsMultipleInstantiation { get; }
        /// <summary>The shared axes of the behavior's parameters, each with the parameter it is mapped to.</summary>
        IEnumerable<ISharedAxisMapping> SharedAxisMappings { get; }
    }

    /// <summary>The API principle of an exclusive area of a component.</summary>
    public partial interface ISwcExclusiveAreaPolicy : IARObject
    {
        IARPropertyDescriptor<IExclusiveArea> ExclusiveAreaRef { get; }
        IARPropertyDescriptor<ApiPrincipleEnum> ApiPrinciple { get; }
        ICreateablePropertyDescriptor<GenericStructure.VariantHandling.IVariationPoint> VariationPoint { get; }
        IARPropertyDescriptor<string> S { get; }
        IARPropertyDescriptor<System.DateTime?> T { get; }
    }

    public partial interface IRunnableEntity
    {
        /// <summary>The behavior the runnable belongs to.</summary>
        new ISwcInternalBehavior Owner { get; }
    }

    public partial interface IWaitPoint
    {
        IARPropertyDescriptor<double?> Timeout { get; }
    }

    public partial interface IPerInstanceMemory
    {
        IARPropertyDescriptor<string> Type { get; }
        IARPropertyDescriptor<string> TypeDefinition { get; }
    }

    /// <summary>A service need of a component's internal behavior.</summary>
    public partial interface ISwcServiceDependency : IIdentifiable
    {
        ICreateablePropertyDescriptor<IServiceNeeds> ServiceNeeds { get; }
    }

    /// <summary>A data element assigned to a service need in a role.</summary>
    public partial interface IRoleBasedDataAssignment : IARObject
    {
        IARPropertyDescriptor<string> Role { get; }
        ICreateablePropertyDescriptor<IAutosarVariableRef> UsedDataElement { get; }
        ICreateablePropertyDescriptor<IAutosarParameterRef> UsedParameterElement { get; }
        IARPropertyDescriptor<IPerInstanceMemory> UsedPimRef { get; }
    }

    /// <summary>A port assigned to a service need in a role.</summary>
    public partial interface IRoleBasedPortAssignment : IARObject
    {
        IARPropertyDescriptor<string> Role { get; }
        IARPropertyDescriptor<IPortPrototype> PortPrototypeRef { get; }
    }

    /// <summary>A shared axis of a parameter mapped to a component's parameter.</summary>
    public partial interface ISharedAxisMapping : IARObject
    {
        ParameterInstance? Parameter { get; }
        ParameterInstance? SharedXAxisParameter { get; set; }
        ParameterInstance? SharedYAxisParameter { get; set; }
        bool CanEditSharedXAxisParameter { get; }
        bool CanEditSharedYAxisParameter { get; }

        /// <summary>Removes the mapping of both axes.</summary>
        void Clear();
    }

    public partial struct ParameterInstance
    {
        /// <summary>Whether the instance reaches no parameter.</summary>
        public bool IsInvalid()
        {
            return Parameter == null;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.PortAPIOptionSubtypes
{
    public partial interface IPortRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds
{
    /// <summary>What a service dependency needs from the basic software.</summary>
    public partial interface IServiceNeeds : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    /// <summary>The variation point of an element (its variant condition).</summary>
    public partial interface IVariationPoint : IARObject
    {
    }
}
