// Stand-in for the host application's domain model (AUTOSAR software component internal behavior):
// not part of this project.
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public enum ModeActivationKindEnum { ENTRY, EXIT, ENTRYEXIT }

    public partial interface ISwcInternalBehavior : IIdentifiable
    {
    }

    public partial interface IRunnableEntity : IIdentifiable
    {
        ICreateableListDescriptor<IModeAccessPoint> ModeAccessPoints { get; }
        ICreateableListDescriptor<IModeSwitchPoint> ModeSwitchPoints { get; }
    }

    public partial interface IVariableAccess : IIdentifiable
    {
    }

    public partial interface IModeSwitchPoint : IIdentifiable
    {
    }

    public partial interface IAsynchronousServerCallPoint : IIdentifiable
    {
    }

    public partial interface IAsynchronousServerCallResultPoint : IIdentifiable
    {
        IARPropertyDescriptor<IAsynchronousServerCallPoint> AsynchronousServerCallPointRef { get; }
    }

    public partial interface IInternalTriggeringPoint : IIdentifiable
    {
        IARPropertyDescriptor<SwImplPolicyEnum> SwImplPolicy { get; }
    }

    /// <summary>The access of a runnable to the mode group of a port.</summary>
    public partial interface IModeAccessPoint : IARObject
    {
        ICreateablePropertyDescriptor<IModeGroupInAtomicSwcInstanceRef> ModeGroupIref { get; }
        ICreateablePropertyDescriptor<IModeAccessPointIdent> Ident { get; }
    }

    /// <summary>The name and description of a mode access point.</summary>
    public partial interface IModeAccessPointIdent : IIdentifiable
    {
    }

    /// <summary>The host's ways to make the mode group reference of a mode access point: the provided- or the required-port kind.</summary>
    public static class ModeGroupIrefDescriptorExtension
    {
        public static IPModeGroupInAtomicSwcInstanceRef SetNewPModeGroupInAtomicSwcInstanceRef(this IPropertyDescriptor<IModeGroupInAtomicSwcInstanceRef> modeGroupIref, bool commitTransaction)
        {
            return SetNew<IPModeGroupInAtomicSwcInstanceRef>(modeGroupIref);
        }

        public static IRModeGroupInAtomicSWCInstanceRef SetNewRModeGroupInAtomicSWCInstanceRef(this IPropertyDescriptor<IModeGroupInAtomicSwcInstanceRef> modeGroupIref, bool commitTransaction)
        {
            return SetNew<IRModeGroupInAtomicSWCInstanceRef>(modeGroupIref);
        }

        private static T SetNew<T>(IPropertyDescriptor<IModeGroupInAtomicSwcInstanceRef> modeGroupIref)
            where T : IModeGroupInAtomicSwcInstanceRef
        {
            T instanceRef = ElementFactory.CreateOwned<T>((modeGroupIref as PropertyDescriptor<IModeGroupInAtomicSwcInstanceRef>)?.Owner);
            modeGroupIref.Set(instanceRef);
            return instanceRef;
        }
    }

    /// <summary>The host's helpers for mode access points.</summary>
    public static class ModeAccessPointExtension
    {
        /// <summary>Names the access point after its port and mode group ("Port_ModeGroup").</summary>
        public static ElementCheckResult TrySetGeneratedShortName(this IModeAccessPoint accessPoint)
        {
            IModeGroupInAtomicSwcInstanceRef modeGroupIref = accessPoint.ModeGroupIref?.Value;
            IModeAccessPointIdent ident = accessPoint.Ident.Value ?? accessPoint.Ident.SetNew();
            return ident.ShortName.TrySet($"{modeGroupIref?.GetContextPort()?.ShortName.Value}_{modeGroupIref?.GetTargetModeGroup()?.ShortName.Value}");
        }
    }

    /// <summary>The host's helpers for the event list of an internal behavior.</summary>
    public static class RteEventListExtension
    {
        /// <summary>Adds a new asynchronous server call returns event to the list.</summary>
        public static IAsynchronousServerCallReturnsEvent AddNewAsynchronousServerCallReturnsEvent(this ICreateableListDescriptor<IRTEEvent> events, bool commitTransaction = true)
        {
            var owner = (events as ListDescriptor<IRTEEvent>)?.Owner;
            IAsynchronousServerCallReturnsEvent returnsEvent = ElementFactory.CreateOwned<IAsynchronousServerCallReturnsEvent>(owner);
            events.Add(returnsEvent);
            return returnsEvent;
        }
    }

    public partial interface IWaitPoint : IIdentifiable
    {
    }

    /// <summary>An event that starts a runnable.</summary>
    public partial interface IRTEEvent : IIdentifiable
    {
    }

    public partial interface IBackgroundEvent : IRTEEvent
    {
    }

    public partial interface IInitEvent : IRTEEvent
    {
    }

    public partial interface ITimingEvent : IRTEEvent
    {
        IARPropertyDescriptor<double?> Period { get; }
    }

    public partial interface IDataReceivedEvent : IRTEEvent
    {
        ICreateablePropertyDescriptor<IRVariableInAtomicSwcInstanceRef> DataIref { get; }
    }

    public partial interface IDataReceiveErrorEvent : IRTEEvent
    {
        ICreateablePropertyDescriptor<IRVariableInAtomicSwcInstanceRef> DataIref { get; }
    }

    public partial interface IDataSendCompletedEvent : IRTEEvent
    {
        IARPropertyDescriptor<IVariableAccess> EventSourceRef { get; }
    }

    public partial interface IDataWriteCompletedEvent : IRTEEvent
    {
        IARPropertyDescriptor<IVariableAccess> EventSourceRef { get; }
    }

    public partial interface IOperationInvokedEvent : IRTEEvent
    {
        ICreateablePropertyDescriptor<IPOperationInAtomicSwcInstanceRef> OperationIref { get; }
    }

    public partial interface IExternalTriggerOccurredEvent : IRTEEvent
    {
        ICreateablePropertyDescriptor<IRTriggerInAtomicSwcInstanceRef> TriggerIref { get; }
    }

    public partial interface IInternalTriggerOccurredEvent : IRTEEvent
    {
        IARPropertyDescriptor<IInternalTriggeringPoint> EventSourceRef { get; }
    }

    public partial interface IModeSwitchedAckEvent : IRTEEvent
    {
        IARPropertyDescriptor<IModeSwitchPoint> EventSourceRef { get; }
    }

    public partial interface ISwcModeSwitchEvent : IRTEEvent
    {
        IARPropertyDescriptor<ModeActivationKindEnum> Activation { get; }
        ICreateableListDescriptor<IRModeInAtomicSwcInstanceRef> ModeIrefs { get; }
    }

    public partial interface ISwcModeManagerErrorEvent : IRTEEvent
    {
        ICreateablePropertyDescriptor<IPModeGroupInAtomicSwcInstanceRef> ModeGroupIref { get; }
    }

    /// <summary>
    /// The host's helpers for the mode references of a mode switch event: with activation ENTRY or EXIT the event
    /// holds one mode reference, with ENTRYEXIT two (the entered one first, then the exited one).
    /// </summary>
    public static class SwcModeSwitchEventExtension
    {
        public static IRModeInAtomicSwcInstanceRef GetEnteredModeIref(ISwcModeSwitchEvent modeSwitchEvent)
        {
            ModeActivationKindEnum activation = modeSwitchEvent.Activation.Value;
            return activation == ModeActivationKindEnum.EXIT ? null : modeSwitchEvent.ModeIrefs.FirstOrDefault();
        }

        public static IRModeInAtomicSwcInstanceRef GetExitedModeIref(ISwcModeSwitchEvent modeSwitchEvent)
        {
            switch (modeSwitchEvent.Activation.Value)
            {
                case ModeActivationKindEnum.EXIT:
                    return modeSwitchEvent.ModeIrefs.FirstOrDefault();
                case ModeActivationKindEnum.ENTRYEXIT:
                    return modeSwitchEvent.ModeIrefs.Skip(1).FirstOrDefault();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the activation and keeps as many mode references as it takes, in the order they are read: one keeps the mode there
        /// was (of its kind, else the other; an entered place without a mode counts as none), two keep the entered one first (an
        /// empty place before an exited one alone).
        /// </summary>
        public static ElementCheckResult TrySetActivation(ISwcModeSwitchEvent modeSwitchEvent, ModeActivationKindEnum activation)
        {
            IRModeInAtomicSwcInstanceRef entered = GetEnteredModeIref(modeSwitchEvent), exited = GetExitedModeIref(modeSwitchEvent);
            ElementCheckResult result = modeSwitchEvent.Activation.TrySet(activation);
            if (result)
            {
                IRModeInAtomicSwcInstanceRef[] kept = activation == ModeActivationKindEnum.ENTRYEXIT
                    ? new[] { entered ?? (exited == null ? null : ElementFactory.CreateOwned<IRModeInAtomicSwcInstanceRef>(modeSwitchEvent)), exited }
                    : new[] { activation == ModeActivationKindEnum.ENTRY && entered?.TargetModeDeclarationRef.Value != null || exited == null ? entered : exited };
                foreach (IRModeInAtomicSwcInstanceRef dropped in modeSwitchEvent.ModeIrefs.Except(kept).ToList())
                {
                    modeSwitchEvent.ModeIrefs.TryRemove(dropped);
                }

                if (kept[0] != null && !modeSwitchEvent.ModeIrefs.Contains(kept[0]))
                {
                    modeSwitchEvent.ModeIrefs.Insert(0, kept[0]);
                }
            }

            return result;
        }

        public static ElementCheckResult TrySetEnteredModeIref(ISwcModeSwitchEvent modeSwitchEvent, IAbstractRequiredPortPrototype port, IModeDeclaration mode)
        {
            return SetModeIref(modeSwitchEvent, GetEnteredModeIref(modeSwitchEvent), port, mode);
        }

        public static ElementCheckResult TrySetExitedModeIref(ISwcModeSwitchEvent modeSwitchEvent, IAbstractRequiredPortPrototype port, IModeDeclaration mode)
        {
            if (modeSwitchEvent.Activation.Value == ModeActivationKindEnum.ENTRYEXIT && modeSwitchEvent.ModeIrefs.Count == 0)
            {
                // The entered mode's place comes first (still empty), so the exited mode is the second entry.
                modeSwitchEvent.ModeIrefs.AddNew();
            }

            return SetModeIref(modeSwitchEvent, GetExitedModeIref(modeSwitchEvent), port, mode);
        }

        private static ElementCheckResult SetModeIref(ISwcModeSwitchEvent modeSwitchEvent, IRModeInAtomicSwcInstanceRef modeIref, IAbstractRequiredPortPrototype port, IModeDeclaration mode)
        {
            modeIref = modeIref ?? modeSwitchEvent.ModeIrefs.AddNew();
            modeIref.TargetModeDeclarationRef.TrySet(mode);
            modeIref.ContextModeDeclarationGroupPrototypeRef.TrySet((port?.GetInterface() as PortInterface.IModeSwitchInterface)?.ModeGroup.Value);
            return modeIref.ContextPortRef.TrySet(port as Components.RModeInAtomicSwcInstanceRefSubtypes.IContextPortRef);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

    public partial interface IVariableInAtomicSWCTypeInstanceRef
    {
        IARPropertyDescriptor<IVariableDataPrototype> RootVariableDataPrototypeRef { get; }
        IARListDescriptor<VariableInAtomicSWCTypeInstanceRefSubtypes.IContextDataPrototypeRef> ContextDataPrototypeRef { get; }
    }

    public partial interface IAutosarVariableRef
    {
        ICreateablePropertyDescriptor<IArVariableInImplementationDataInstanceRef> AutosarVariableInImplDatatype { get; }
    }

    /// <summary>A variable inside an implementation data type (not supported by the dialogs).</summary>
    public partial interface IArVariableInImplementationDataInstanceRef : IARObject
    {
    }

    public partial interface IParameterInAtomicSWCTypeInstanceRef
    {
        IARPropertyDescriptor<IParameterDataPrototype> RootParameterDataPrototypeRef { get; }
        IARListDescriptor<ParameterInAtomicSWCTypeInstanceRefSubtypes.IContextDataPrototypeRef> ContextDataPrototypeRef { get; }
        IARPropertyDescriptor<ParameterInAtomicSWCTypeInstanceRefSubtypes.IPortPrototypeRef> PortPrototypeRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes
{
    public partial interface IPortPrototypeRef : IReferrable
    {
    }

    public partial interface ITargetDataPrototypeRef : IReferrable
    {
    }

    /// <summary>What a variable instance ref's context data prototypes may refer to.</summary>
    public partial interface IContextDataPrototypeRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.ParameterInAtomicSWCTypeInstanceRefSubtypes
{
    public partial interface ITargetDataPrototypeRef : IReferrable
    {
    }

    /// <summary>What a parameter instance ref's port may refer to.</summary>
    public partial interface IPortPrototypeRef : IReferrable
    {
    }

    /// <summary>What a parameter instance ref's context data prototypes may refer to.</summary>
    public partial interface IContextDataPrototypeRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.AutosarParameterRefSubtypes
{
    public partial interface ILocalParameterRef : IReferrable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;

    public partial interface IPortAPIOption
    {
        ICreateableListDescriptor<IPortDefinedArgumentValue> PortArgValues { get; }
        IARPropertyDescriptor<bool?> EnableTakeAddress { get; }
        IARPropertyDescriptor<bool?> IndirectApi { get; }
    }

    /// <summary>A value a port passes to the runnables of its server operations.</summary>
    public partial interface IPortDefinedArgumentValue : IARObject
    {
        IARPropertyDescriptor<IImplementationDataType> ValueTypeTref { get; }
        ICreateablePropertyDescriptor<IValueSpecification> Value { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.PortAPIOptionSubtypes
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

    /// <summary>The port a port API option is for.</summary>
    public partial interface IPortRef : IPortPrototype
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>The data types an internal behavior includes (and the prefix of their literals).</summary>
    public partial interface IIncludedDataTypeSet : IARObject
    {
        ICreateableListDescriptor<IncludedDataTypeSetSubtypes.IDataTypeRefs> DataTypeRefs { get; }
        IARPropertyDescriptor<string> LiteralPrefix { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IncludedDataTypeSetSubtypes
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

    /// <summary>What an included data type set may refer to: data types.</summary>
    public partial interface IDataTypeRefs : IAutosarDataType
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The host's deletion of any element for the dialogs.</summary>
    public static class BaseElementDeletionExtension
    {
        /// <summary>Deletes the element (removes it from its owner); true when done.</summary>
        public static bool DeleteForComfortableAccess(this IBaseElement element)
        {
            if (element == null)
            {
                return false;
            }

            element.Delete();
            return true;
        }
    }
}
