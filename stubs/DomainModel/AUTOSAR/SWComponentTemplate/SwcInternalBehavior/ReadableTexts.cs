// Stand-in for the host application's domain model (readable texts of mode references, RTE event activations and
// refresh times, built from the values and short names they describe): not part of this project.
using System.Globalization;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public static partial class InstanceRefTextExtension
    {
        /// <summary>The port, mode group and mode, as "port.group.mode" of those that are set.</summary>
        public static string GetReadableString(this IRModeInAtomicSwcInstanceRef modeIref)
        {
            return Names(modeIref.ContextPortRef.Value, modeIref.ContextModeDeclarationGroupPrototypeRef.Value, modeIref.TargetModeDeclarationRef.Value);
        }

        /// <summary>The short names of the referred elements that are set, joined by dots.</summary>
        internal static string Names(params object[] referred)
        {
            return string.Join(".", referred.OfType<IReferrable>().Select(element => element.ShortName.Value));
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public static partial class RteEventTextExtension
    {
        /// <summary>What starts the event: its period, its modes, or the port and element (or the point, or the mode group) it reacts to.</summary>
        public static string GetActivationInfo(this IRTEEvent rteEvent)
        {
            switch (rteEvent)
            {
                case ITimingEvent timing:
                    return timing.Period.Value == null ? string.Empty : "Every " + timing.Period.Value.Value.ToString(CultureInfo.InvariantCulture) + " s";
                case ISwcModeSwitchEvent modeSwitch:
                    return "On " + modeSwitch.Activation.Value + " of " + string.Join(", ", modeSwitch.ModeIrefs.Select(modeIref => modeIref.GetReadableString()));
                case IDataReceivedEvent received:
                    return InstanceRefTextExtension.Names(received.DataIref.Value?.ContextRPortRef.Value, received.DataIref.Value?.TargetDataElementRef.Value);
                case IDataReceiveErrorEvent receiveError:
                    return InstanceRefTextExtension.Names(receiveError.DataIref.Value?.ContextRPortRef.Value, receiveError.DataIref.Value?.TargetDataElementRef.Value);
                case IOperationInvokedEvent invoked:
                    return InstanceRefTextExtension.Names(invoked.OperationIref.Value?.ContextPPortRef.Value, invoked.OperationIref.Value?.TargetProvidedOperationRef.Value);
                case IExternalTriggerOccurredEvent trigger:
                    return InstanceRefTextExtension.Names(trigger.TriggerIref.Value?.ContextRPortRef.Value, trigger.TriggerIref.Value?.TargetTriggerRef.Value);
                case IDataSendCompletedEvent sendCompleted:
                    return InstanceRefTextExtension.Names(sendCompleted.EventSourceRef.Value);
                case IDataWriteCompletedEvent writeCompleted:
                    return InstanceRefTextExtension.Names(writeCompleted.EventSourceRef.Value);
                case IInternalTriggerOccurredEvent internalTrigger:
                    return InstanceRefTextExtension.Names(internalTrigger.EventSourceRef.Value);
                case IModeSwitchedAckEvent modeSwitchedAck:
                    return InstanceRefTextExtension.Names(modeSwitchedAck.EventSourceRef.Value);
                case IAsynchronousServerCallReturnsEvent callReturns:
                    return InstanceRefTextExtension.Names(callReturns.EventSourceRef.Value);
                case ISwcModeManagerErrorEvent modeManagerError:
                    return InstanceRefTextExtension.Names(modeManagerError.ModeGroupIref.Value?.ContextPPortRef.Value, modeManagerError.ModeGroupIref.Value?.TargetModeGroupRef.Value);
                default:
                    return string.Empty;
            }
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public static partial class MultidimensionalTimeExtension
    {
        /// <summary>The refresh time as its code factor times its code ("10 * CSE 3"), of those that are set.</summary>
        public static string GetReadableString(this IMultidimensionalTime time)
        {
            return string.Join(" * ", new[] { time.CseCodeFactor.Value?.ToString(CultureInfo.InvariantCulture), time.CseCode.Value == null ? null : "CSE " + time.CseCode.Value }
                .Where(part => part != null));
        }
    }
}
