// Stand-in for the host application's domain model (what the RTE event, runnable, port API option and service
// dependency dialogs read from the references of internal behavior elements): not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>The host's answers computed from the references of internal behavior elements.</summary>
    public static class SwcInternalBehaviorReferenceExtension
    {
        /// <summary>The wait points of the behavior's runnables that wait on the event.</summary>
        public static IEnumerable<IWaitPoint> GetReferencingWaitPoints(this IRTEEvent rteEvent)
        {
            return ((rteEvent.Owner as ISwcInternalBehavior)?.Runnables ?? Enumerable.Empty<IRunnableEntity>())
                .SelectMany(runnable => runnable.WaitPoints).Where(waitPoint => waitPoint.TriggerRef.Value == rteEvent).ToList();
        }

        /// <summary>
        /// The data type and prototype of each argument the event's operation passes to the runnable: first the values the
        /// port API options of the operation's port define, then the operation's arguments.
        /// </summary>
        public static IEnumerable<KeyValuePair<IAutosarDataType, IARObject>> GetArgumentInformation(this IRunnableEntity runnable, IOperationInvokedEvent operationInvokedEvent)
        {
            var operationIref = operationInvokedEvent?.OperationIref.Value;
            object port = operationIref?.ContextPPortRef.Value;
            var portValues = ((runnable.Owner as ISwcInternalBehavior)?.PortApiOptions ?? Enumerable.Empty<IPortAPIOption>())
                .Where(option => port != null && option.PortRef.Value == port).SelectMany(option => option.PortArgValues)
                .Select(value => new KeyValuePair<IAutosarDataType, IARObject>(value.ValueTypeTref.Value, value));
            var arguments = (operationIref?.TargetProvidedOperationRef.Value?.Arguments ?? Enumerable.Empty<PortInterface.IArgumentDataPrototype>())
                .Select(argument => new KeyValuePair<IAutosarDataType, IARObject>(argument.TypeTref.Value as IAutosarDataType, argument));
            return portValues.Concat(arguments).ToList();
        }

        /// <summary>The variable the reference reaches: the instance ref's target, else the local variable (null when it reaches none).</summary>
        public static IIdentifiable GetVariable(this IAutosarVariableRef variableRef)
        {
            return (IIdentifiable)variableRef.AutosarVariableIref.Value?.TargetDataPrototypeRef.Value ?? variableRef.LocalVariableRef.Value;
        }

        /// <summary>The accessed parameter: the instance ref's target, else the local parameter.</summary>
        public static IParameterDataPrototype GetParameter(this IAutosarParameterRef parameterRef)
        {
            return parameterRef.AutosarParameterIref.Value?.TargetDataPrototypeRef.Value as IParameterDataPrototype
                ?? parameterRef.LocalParameterRef.Value as IParameterDataPrototype;
        }

        /// <summary>The name of the element the option refers to (its port); false when there is none.</summary>
        public static bool TryGetReferredElement(this IPortAPIOption option, out string referredElement)
        {
            referredElement = option.PortRef.Value?.ShortName.Value;
            return referredElement != null;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    /// <summary>The host's resolution of type references.</summary>
    public static partial class ImplementationDataTypeReferenceExtension
    {
        /// <summary>The data type a TYPE_REFERENCE type refers to (its data definition's implementation data type; null when it resolves to none).</summary>
        public static IImplementationDataType ResolveReference(this IImplementationDataType type)
        {
            return type.GetAbstractTypeReference() as IImplementationDataType;
        }
    }
}
