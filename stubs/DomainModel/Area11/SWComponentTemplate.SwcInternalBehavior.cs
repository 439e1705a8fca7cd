// Stand-in for the host application's domain model (AUTOSAR software component internal behavior):
// not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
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
        IARListDescriptor<IModeSwitchPoint> ModeSwitchPoints { get; }
    }

    public partial interface IVariableAccess : IIdentifiable
    {
        bool IsDeleted { get; }
    }

    public partial interface IModeSwitchPoint : IIdentifiable
    {
        bool IsDeleted { get; }
    }

    public partial interface IAsynchronousServerCallResultPoint : IIdentifiable
    {
    }

    public partial interface IInternalTriggeringPoint : IIdentifiable
    {
    }

    public partial interface IWaitPoint : IIdentifiable
    {
    }

    /// <summary>An event that starts a runnable.</summary>
    public partial interface IRTEEvent : IIdentifiable
    {
        IEnumerable<IWaitPoint> GetReferencingWaitPoints();
        string GetActivationInfo();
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

    public partial interface IAsynchronousServerCallReturnsEvent : IRTEEvent
    {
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

        public static ElementCheckResult TrySetActivation(ISwcModeSwitchEvent modeSwitchEvent, ModeActivationKindEnum activation)
        {
            return modeSwitchEvent.Activation.TrySet(activation);
        }

        public static ElementCheckResult TrySetEnteredModeIref(ISwcModeSwitchEvent modeSwitchEvent, IAbstractRequiredPortPrototype port, IModeDeclaration mode)
        {
            return SetModeIref(modeSwitchEvent, GetEnteredModeIref(modeSwitchEvent), port, mode);
        }

        public static ElementCheckResult TrySetExitedModeIref(ISwcModeSwitchEvent modeSwitchEvent, IAbstractRequiredPortPrototype port, IModeDeclaration mode)
        {
            return SetModeIref(modeSwitchEvent, GetExitedModeIref(modeSwitchEvent), port, mode);
        }

        private static ElementCheckResult SetModeIref(ISwcModeSwitchEvent modeSwitchEvent, IRModeInAtomicSwcInstanceRef modeIref, IAbstractRequiredPortPrototype port, IModeDeclaration mode)
        {
            modeIref = modeIref ?? modeSwitchEvent.ModeIrefs.AddNew();
            modeIref.TargetModeDeclarationRef.TrySet(mode);
            return modeIref.ContextPortRef.TrySet(port as Components.RModeInAtomicSwcInstanceRefSubtypes.IContextPortRef);
        }
    }
}
