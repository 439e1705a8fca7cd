// Stand-in for the host application's domain model (AUTOSAR runnable entities and their access points):
// not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface IServerCallPoint : IIdentifiable
    {
    }

    public partial interface IAsynchronousServerCallPoint : IServerCallPoint
    {
    }

    public partial interface IRunnableEntityArgument : IARObject
    {
        IARPropertyDescriptor<string> Symbol { get; }
    }

    public partial interface IExternalTriggeringPoint : IARObject
    {
        ICreateablePropertyDescriptor<IPTriggerInAtomicSwcTypeInstanceRef> TriggerIref { get; }
        ICreateablePropertyDescriptor<IExternalTriggeringPointIdent> Ident { get; }

        /// <summary>The short name of the point's identity, or null when it has none.</summary>
        string TryGetShortName();
    }

    /// <summary>The identity (short name, description) of an external triggering point.</summary>
    public partial interface IExternalTriggeringPointIdent : IIdentifiable
    {
    }

    public partial interface IModeSwitchPoint : IIdentifiable
    {
        ICreateablePropertyDescriptor<IPModeGroupInAtomicSwcInstanceRef> ModeGroupIref { get; }
    }

    public partial interface IRTEEvent : IIdentifiable
    {
        /// <summary>The readable name of the event's kind.</summary>
        string ElementType { get; }
    }

    public partial interface IAutosarParameterRef : IARObject
    {
        /// <summary>The accessed parameter: the instance ref's target, else the local parameter.</summary>
        IParameterDataPrototype GetParameter();
    }

    /// <summary>The host's helpers for the events that a variable access starts.</summary>
    public static partial class VariableAccessExtension
    {
        /// <summary>The data write completed events of the access's internal behavior that name the access as their source.</summary>
        public static IEnumerable<IDataWriteCompletedEvent> GetEventsForDataWriteAccess(this IVariableAccess variableAccess)
        {
            return EventsOf(variableAccess).OfType<IDataWriteCompletedEvent>().Where(e => e.EventSourceRef.Value == variableAccess);
        }

        /// <summary>The data send completed events of the access's internal behavior that name the access as their source.</summary>
        public static IEnumerable<IDataSendCompletedEvent> GetEventsForDataSendPoint(this IVariableAccess variableAccess)
        {
            return EventsOf(variableAccess).OfType<IDataSendCompletedEvent>().Where(e => e.EventSourceRef.Value == variableAccess);
        }

        private static IEnumerable<IRTEEvent> EventsOf(IVariableAccess variableAccess)
        {
            return ((variableAccess.Owner as IRunnableEntity)?.Owner as ISwcInternalBehavior)?.Events ?? Enumerable.Empty<IRTEEvent>();
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IPTriggerInAtomicSwcTypeInstanceRef : IARObject
    {
        IARPropertyDescriptor<PTriggerInAtomicSwcTypeInstanceRefSubtypes.IContextPPortRef> ContextPPortRef { get; }
        IARPropertyDescriptor<CommonStructure.TriggerDeclaration.ITrigger> TargetTriggerRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.PTriggerInAtomicSwcTypeInstanceRefSubtypes
{
    /// <summary>The provided port a trigger instance reference names as its context.</summary>
    public partial interface IContextPPortRef : IPPortPrototype
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    /// <summary>An argument of a client/server operation.</summary>
    public partial interface IArgumentDataPrototype : Datatype.IAutosarDataPrototype
    {
    }
}
