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
    public partial interface IRunnableEntity : IIdentifiable
    {
        IARPropertyDescriptor<string> Symbol { get; }
        IARPropertyDescriptor<double?> MinimumStartInterval { get; }
        IARPropertyDescriptor<bool?> CanBeInvokedConcurrently { get; }
        IARPropertyDescriptor<DataDictionary.ISwAddrMethod> SwAddrMethodRef { get; }

        /// <summary>The runnable's category as shown to the user.</summary>
        string ReadableRunnableCategory { get; }

        ICreateableListDescriptor<IRunnableEntityArgument> Arguments { get; }
        ICreateableListDescriptor<IServerCallPoint> ServerCallPoints { get; }
        ICreateableListDescriptor<IExternalTriggeringPoint> ExternalTriggeringPoints { get; }

        /// <summary>The exclusive areas the runnable runs inside (one entry per reference).</summary>
        ICreateableListDescriptor<CommonStructure.InternalBehavior.IExclusiveArea> RunsInsides { get; }

        /// <summary>The exclusive areas the runnable can enter (one entry per reference).</summary>
        ICreateableListDescriptor<CommonStructure.InternalBehavior.IExclusiveArea> CanEnters { get; }
    }

    public partial interface IServerCallPoint : IIdentifiable
    {
        ICreateablePropertyDescriptor<IROperationInAtomicSwcInstanceRef> OperationIref { get; }
        IPrimitiveDescriptor<double?> Timeout { get; }
    }

    public partial interface IAsynchronousServerCallPoint : IServerCallPoint
    {
    }

    public partial interface ISynchronousServerCallPoint : IServerCallPoint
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
        bool DeleteForComfortableAccess();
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

    /// <summary>The host's helpers for the exclusive areas of a runnable.</summary>
    public static partial class RunnableEntityExclusiveAreaExtension
    {
        /// <summary>The exclusive areas the runnable runs inside.</summary>
        public static IEnumerable<CommonStructure.InternalBehavior.IExclusiveArea> GetRunsInsideExclusiveAreas(this IRunnableEntity runnable)
        {
            return runnable.RunsInsides.Where(area => area != null).ToList();
        }

        /// <summary>The exclusive areas the runnable can enter.</summary>
        public static IEnumerable<CommonStructure.InternalBehavior.IExclusiveArea> GetCanEnterExclusiveAreas(this IRunnableEntity runnable)
        {
            return runnable.CanEnters.Where(area => area != null).ToList();
        }
    }

    /// <summary>The host's helpers for a runnable's server call points.</summary>
    public static partial class ServerCallPointExtension
    {
        /// <summary>Adds an asynchronous server call point to the runnable's list.</summary>
        public static IServerCallPoint AddNewAsynchronousServerCallPoint(this ICreateableListDescriptor<IServerCallPoint> serverCallPoints, bool AddDefaultElements = false)
        {
            return AddNew<IAsynchronousServerCallPoint>(serverCallPoints);
        }

        /// <summary>Adds a synchronous server call point to the runnable's list.</summary>
        public static IServerCallPoint AddNewSynchronousServerCallPoint(this ICreateableListDescriptor<IServerCallPoint> serverCallPoints, bool AddDefaultElements = false)
        {
            return AddNew<ISynchronousServerCallPoint>(serverCallPoints);
        }

        /// <summary>Names the call point after the port and operation it calls ("port_operation").</summary>
        public static ElementCheckResult TrySetGeneratedShortName(IServerCallPoint serverCallPoint)
        {
            var operationIref = serverCallPoint.OperationIref.Value;
            var port = operationIref?.ContextRPortRef.Value?.ShortName.Value;
            var operation = operationIref?.TargetRequiredOperationRef.Value?.ShortName.Value;
            if (port == null || operation == null)
            {
                return ElementCheckResult.Fail("The call point names no port and operation.");
            }

            return serverCallPoint.ShortName.TrySet(port + "_" + operation);
        }

        private static IServerCallPoint AddNew<T>(ICreateableListDescriptor<IServerCallPoint> serverCallPoints)
            where T : class, IServerCallPoint
        {
            T serverCallPoint = ElementFactory.CreateOwned<T>((serverCallPoints as ListDescriptor<IServerCallPoint>)?.Owner);
            serverCallPoints.Add(serverCallPoint);
            return serverCallPoint;
        }
    }

    /// <summary>The host's helpers for a runnable's parameter accesses.</summary>
    public static partial class ParameterAccessExtension
    {
        /// <summary>Names the access after the parameter it reads.</summary>
        public static ElementCheckResult TrySetGeneratedShortName(IParameterAccess parameterAccess)
        {
            var parameter = parameterAccess.AccessedParameter.Value?.GetParameter();
            if (parameter == null)
            {
                return ElementCheckResult.Fail("The access names no parameter.");
            }

            return parameterAccess.ShortName.TrySet("PA_" + parameter.ShortName.Value);
        }
    }

    /// <summary>The host's helpers for runnables.</summary>
    public static partial class RunnableEntityExtension
    {
        /// <summary>After a rename, a symbol that still equals the old short name follows the new one.</summary>
        public static void ModifySymbolAfterRename(IRunnableEntity runnable, string oldShortName)
        {
            if (runnable.Symbol.Value == null || runnable.Symbol.Value == oldShortName)
            {
                runnable.Symbol.TrySet(runnable.ShortName.Value);
            }
        }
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

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes
{
    public partial interface ITargetDataPrototypeRef
    {
        /// <summary>The implementation policy of the target data.</summary>
        DataDictionary.SwImplPolicyEnum GetSwImplPolicy();
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.ParameterInAtomicSWCTypeInstanceRefSubtypes
{
    /// <summary>The port a parameter instance reference names: a port prototype.</summary>
    public partial interface IPortPrototypeRef : Components.IPortPrototype
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.WaitPointSubtypes
{
    public partial interface ITriggerRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IROperationInAtomicSwcInstanceRef : IARObject
    {
        IARPropertyDescriptor<PortInterface.IClientServerOperation> TargetRequiredOperationRef { get; }
        IARPropertyDescriptor<ROperationInAtomicSwcInstanceRefSubtypes.IContextRPortRef> ContextRPortRef { get; }
    }

    public partial interface INvBlockSwComponentType : IIdentifiable
    {
    }

    public partial interface IPTriggerInAtomicSwcTypeInstanceRef : IARObject
    {
        IARPropertyDescriptor<PTriggerInAtomicSwcTypeInstanceRefSubtypes.IContextPPortRef> ContextPPortRef { get; }
        IARPropertyDescriptor<CommonStructure.TriggerDeclaration.ITrigger> TargetTriggerRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.ROperationInAtomicSwcInstanceRefSubtypes
{
    /// <summary>The required port an operation instance reference names as its context.</summary>
    public partial interface IContextRPortRef : IReferrable
    {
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

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>An identifiable element reports changes of its properties.</summary>
    public partial interface IIdentifiable : System.ComponentModel.INotifyPropertyChanged
    {
    }
}
