// Stand-in for the host application's domain model (AUTOSAR software components, ports, instance references):
// not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IPortPrototype : IIdentifiable
    {
    }

    public partial interface IAbstractRequiredPortPrototype : IPortPrototype
    {
    }

    public partial interface IAbstractProvidedPortPrototype : IPortPrototype
    {
    }

    public partial interface IAtomicSwComponentType : IIdentifiable
    {
        IARListDescriptor<IPortPrototype> Ports { get; }
    }

    public partial interface IRModeInAtomicSwcInstanceRef : IARObject
    {
        IARPropertyDescriptor<IModeDeclarationGroupPrototype> ContextModeDeclarationGroupPrototypeRef { get; }
    }

    public partial interface IRVariableInAtomicSwcInstanceRef : IARObject
    {
        IARPropertyDescriptor<IVariableDataPrototype> TargetDataElementRef { get; }
        IARPropertyDescriptor<RVariableInAtomicSwcInstanceRefSubtypes.IContextRPortRef> ContextRPortRef { get; }
    }

    public partial interface IRTriggerInAtomicSwcInstanceRef : IARObject
    {
        IARPropertyDescriptor<ITrigger> TargetTriggerRef { get; }
        IARPropertyDescriptor<IPortPrototype> ContextRPortRef { get; }
    }

    public partial interface IPOperationInAtomicSwcInstanceRef : IARObject
    {
        IARPropertyDescriptor<IClientServerOperation> TargetProvidedOperationRef { get; }
        IARPropertyDescriptor<POperationInAtomicSwcInstanceRefSubtypes.IContextPPortRef> ContextPPortRef { get; }
    }

    /// <summary>A mode group of a port of the component: through a provided or a required port.</summary>
    public partial interface IModeGroupInAtomicSwcInstanceRef : IARObject
    {
        IPortPrototype GetContextPort();
        IModeDeclarationGroupPrototype GetTargetModeGroup();
    }

    public partial interface IRModeGroupInAtomicSWCInstanceRef : IModeGroupInAtomicSwcInstanceRef
    {
        IARPropertyDescriptor<RModeGroupInAtomicSWCInstanceRefSubtypes.IContextRPortRef> ContextRPortRef { get; }
        IARPropertyDescriptor<IModeDeclarationGroupPrototype> TargetModeGroupRef { get; }
    }

    public partial interface IPModeGroupInAtomicSwcInstanceRef : IModeGroupInAtomicSwcInstanceRef
    {
        IARPropertyDescriptor<IModeDeclarationGroupPrototype> TargetModeGroupRef { get; }
        IARPropertyDescriptor<PModeGroupInAtomicSwcInstanceRefSubtypes.IContextPPortRef> ContextPPortRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeInAtomicSwcInstanceRefSubtypes
{
    /// <summary>The kinds of port a mode instance reference may name as its context.</summary>
    public partial interface IContextPortRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RVariableInAtomicSwcInstanceRefSubtypes
{
    public partial interface IContextRPortRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.POperationInAtomicSwcInstanceRefSubtypes
{
    public partial interface IContextPPortRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PModeGroupInAtomicSwcInstanceRefSubtypes
{
    public partial interface IContextPPortRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeGroupInAtomicSWCInstanceRefSubtypes
{
    public partial interface IContextRPortRef : IReferrable
    {
    }
}
