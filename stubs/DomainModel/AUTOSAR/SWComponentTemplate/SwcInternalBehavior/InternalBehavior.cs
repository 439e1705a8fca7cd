// Stand-in for the host application's domain model (AUTOSAR software component template: components, ports,
// compositions, port interfaces, data prototypes, internal behavior): not part of this project.
// Declarations only; ElementFactory makes the elements.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.WaitPointSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IBaseElement
    {
        /// <summary>The elements this element aggregates.</summary>
        IEnumerable<IBaseElement> OwnedEntities { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration
{
    public partial interface IModeDeclaration : IIdentifiable
    {
    }

    public partial interface IModeDeclarationGroup : IIdentifiable
    {
        ICreateableListDescriptor<IModeDeclaration> ModeDeclarations { get; }
    }

    public partial interface IModeDeclarationGroupPrototype : IIdentifiable
    {
        IARPropertyDescriptor<IModeDeclarationGroup> TypeTref { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IPortPrototype : IIdentifiable, IPortPrototypeRef
    {
        /// <summary>Whether the interface may type this port.</summary>
        bool CheckSetInterface(IPortInterface portInterface);
    }

    public partial interface IAbstractRequiredPortPrototype : IPortPrototype
    {
    }

    public partial interface IPPortPrototype : IPortPrototype
    {
    }

    public partial interface IRPortPrototype : IAbstractRequiredPortPrototype
    {
    }

    public partial interface IPRPortPrototype : IAbstractRequiredPortPrototype
    {
    }

    public partial interface ISwComponentType : IIdentifiable
    {
        ICreateableListDescriptor<IPortPrototype> Ports { get; }
    }

    public partial interface IAtomicSwComponentType : ISwComponentType
    {
        ICreateableListDescriptor<ISwcInternalBehavior> InternalBehaviors { get; }
    }

    public partial interface IRModeInAtomicSwcInstanceRef : IARObject
    {
        IARPropertyDescriptor<RModeInAtomicSwcInstanceRefSubtypes.IContextPortRef> ContextPortRef { get; }
        IARPropertyDescriptor<IModeDeclaration> TargetModeDeclarationRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeInAtomicSwcInstanceRefSubtypes
{
    /// <summary>What a mode instance ref's context port may refer to.</summary>
    public partial interface IContextPortRef : IBaseElement
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    public partial interface ISwComponentPrototype : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    public partial interface IPortInterface : IIdentifiable
    {
    }

    public partial interface IModeSwitchInterface : IPortInterface
    {
        ICreateablePropertyDescriptor<IModeDeclarationGroupPrototype> ModeGroup { get; }
    }

    public partial interface ISenderReceiverInterface : IPortInterface
    {
        ICreateableListDescriptor<IVariableDataPrototype> DataElements { get; }
    }

    public partial interface INvDataInterface : IPortInterface
    {
        ICreateableListDescriptor<IVariableDataPrototype> NvDatas { get; }
    }

    public partial interface IParameterInterface : IDataInterface
    {
        ICreateableListDescriptor<IParameterDataPrototype> Parameters { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    public partial interface IVariableDataPrototype : IIdentifiable, ITargetDataPrototypeRef
    {
        SwImplPolicyEnum GetSwImplPolicy();
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface ISwcInternalBehavior : IIdentifiable
    {
        ICreateableListDescriptor<IRunnableEntity> Runnables { get; }
        ICreateableListDescriptor<IRTEEvent> Events { get; }
        ICreateableListDescriptor<IVariableDataPrototype> ExplicitInterRunnableVariables { get; }
        ICreateableListDescriptor<IVariableDataPrototype> ImplicitInterRunnableVariables { get; }
        ICreateableListDescriptor<IVariableDataPrototype> ArTypedPerInstanceMemorys { get; }
        ICreateableListDescriptor<IVariableDataPrototype> StaticMemorys { get; }
        ICreateableListDescriptor<IPerInstanceMemory> PerInstanceMemorys { get; }
        ICreateableListDescriptor<IParameterDataPrototype> ConstantMemorys { get; }
        ICreateableListDescriptor<IParameterDataPrototype> PerInstanceParameters { get; }
        ICreateableListDescriptor<IParameterDataPrototype> SharedParameters { get; }
        ICreateableListDescriptor<IPortAPIOption> PortApiOptions { get; }
    }

    public partial interface IRunnableEntity : IIdentifiable
    {
        ICreateableListDescriptor<IWaitPoint> WaitPoints { get; }
        ICreateableListDescriptor<IAsynchronousServerCallResultPoint> AsynchronousServerCallResultPoints { get; }
        ICreateableListDescriptor<IInternalTriggeringPoint> InternalTriggeringPoints { get; }
        ICreateableListDescriptor<IParameterAccess> ParameterAccesss { get; }
        ICreateableListDescriptor<IVariableAccess> DataReadAccesss { get; }
        ICreateableListDescriptor<IVariableAccess> DataWriteAccesss { get; }
        ICreateableListDescriptor<IVariableAccess> DataSendPoints { get; }
        ICreateableListDescriptor<IVariableAccess> DataReceivePointByValues { get; }
        ICreateableListDescriptor<IVariableAccess> DataReceivePointByArguments { get; }
        ICreateableListDescriptor<IVariableAccess> ReadLocalVariables { get; }
        ICreateableListDescriptor<IVariableAccess> WrittenLocalVariables { get; }
        IARListDescriptor<CommonStructure.InternalBehavior.IExclusiveArea> CanEnterExclusiveAreaRefs { get; }
        IARListDescriptor<CommonStructure.InternalBehavior.IExclusiveArea> RunsInsideExclusiveAreaRefs { get; }
    }

    public partial interface IRTEEvent : IIdentifiable, ITriggerRef
    {
        IARPropertyDescriptor<IRunnableEntity> StartOnEventRef { get; }
        ICreateableListDescriptor<Components.IRModeInAtomicSwcInstanceRef> DisabledModeIrefs { get; }
    }

    public partial interface IAsynchronousServerCallReturnsEvent : IRTEEvent
    {
        IARPropertyDescriptor<IAsynchronousServerCallResultPoint> EventSourceRef { get; }
    }

    public partial interface IWaitPoint : IIdentifiable
    {
        IARPropertyDescriptor<ITriggerRef> TriggerRef { get; }
    }

    public partial interface IAsynchronousServerCallResultPoint : IIdentifiable
    {
    }

    public partial interface IInternalTriggeringPoint : IIdentifiable
    {
    }

    public partial interface IPerInstanceMemory : IIdentifiable
    {
    }

    public partial interface IPortAPIOption : IARObject
    {
        IARPropertyDescriptor<PortAPIOptionSubtypes.IPortRef> PortRef { get; }
    }

    public partial interface IVariableAccess : IIdentifiable
    {
        ICreateablePropertyDescriptor<IAutosarVariableRef> AccessedVariable { get; }
    }

    public partial interface IAutosarVariableRef : IARObject
    {
        ICreateablePropertyDescriptor<IVariableInAtomicSWCTypeInstanceRef> AutosarVariableIref { get; }
        IARPropertyDescriptor<IVariableDataPrototype> LocalVariableRef { get; }
    }

    public partial interface IVariableInAtomicSWCTypeInstanceRef : IARObject
    {
        IARPropertyDescriptor<Components.IPortPrototype> PortPrototypeRef { get; }
        IARPropertyDescriptor<ITargetDataPrototypeRef> TargetDataPrototypeRef { get; }
    }

    public partial interface IParameterAccess : IIdentifiable
    {
        ICreateablePropertyDescriptor<IAutosarParameterRef> AccessedParameter { get; }
    }

    public partial interface IAutosarParameterRef : IARObject
    {
        IARPropertyDescriptor<AutosarParameterRefSubtypes.ILocalParameterRef> LocalParameterRef { get; }
        ICreateablePropertyDescriptor<IParameterInAtomicSWCTypeInstanceRef> AutosarParameterIref { get; }
    }

    public partial interface IParameterInAtomicSWCTypeInstanceRef : IARObject
    {
        IARPropertyDescriptor<ParameterInAtomicSWCTypeInstanceRefSubtypes.ITargetDataPrototypeRef> TargetDataPrototypeRef { get; }
    }

    /// <summary>A parameter as reached by an instance: through a required port, or directly (port null).</summary>
    public partial struct ParameterInstance
    {
        public ParameterInstance(Components.IRPortPrototype port, IParameterDataPrototype parameter)
        {
            Port = port;
            Parameter = parameter;
        }

        public Components.IRPortPrototype Port { get; }

        public IParameterDataPrototype Parameter { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes
{
    /// <summary>What a variable instance ref's port may refer to.</summary>
    public partial interface IPortPrototypeRef : IBaseElement
    {
    }

    /// <summary>What a variable instance ref's target data prototype may refer to.</summary>
    public partial interface ITargetDataPrototypeRef : IBaseElement
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.WaitPointSubtypes
{
    /// <summary>What a wait point may wait on.</summary>
    public partial interface ITriggerRef : IBaseElement
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.PortAPIOptionSubtypes
{
    /// <summary>What a port API option's port may refer to.</summary>
    public partial interface IPortRef : IBaseElement
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.AutosarParameterRefSubtypes
{
    /// <summary>What a parameter ref's local parameter may refer to.</summary>
    public partial interface ILocalParameterRef : IBaseElement
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.ParameterInAtomicSWCTypeInstanceRefSubtypes
{
    /// <summary>What a parameter instance ref's target data prototype may refer to.</summary>
    public partial interface ITargetDataPrototypeRef : IBaseElement
    {
    }
}
