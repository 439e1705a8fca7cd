// Stand-in for the host application's domain model (the elements of port interfaces, the ports of connectors, the parameter
// com spec of a provided port): not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    /// <summary>The elements of a port interface that mappings map.</summary>
    public static class PortInterfaceElementsExtension
    {
        /// <summary>The data elements, operations, triggers, NV data, parameters or mode group of the interface.</summary>
        public static IEnumerable<IIdentifiable> GetInterfaceElements(this IPortInterface portInterface)
        {
            IEnumerable<IIdentifiable> elements = (portInterface as ISenderReceiverInterface)?.DataElements
                ?? (portInterface as IClientServerInterface)?.Operations
                ?? (portInterface as ITriggerInterface)?.Triggers
                ?? (portInterface as INvDataInterface)?.NvDatas
                ?? (IEnumerable<IIdentifiable>)(portInterface as IParameterInterface)?.Parameters;
            IIdentifiable modeGroup = (portInterface as IModeSwitchInterface)?.ModeGroup.Value;
            return (elements ?? (modeGroup == null ? Enumerable.Empty<IIdentifiable>() : new[] { modeGroup })).ToList();
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition
{
    /// <summary>The ports at the two ends of a connector, and their components: the provided (or inner) port left, the required (or outer) port right.</summary>
    public static class SwConnectorPortsExtension
    {
        public static IPortPrototype GetLeftPortPrototype(this ISwConnector connector)
        {
            return connector is IAssemblySwConnector assembly ? assembly.ProviderIref.Value?.TargetPPortRef.Value as IPortPrototype
                : connector is IDelegationSwConnector delegation ? InnerPort(delegation.InnerPortIref.Value)
                : (connector as IPassThroughSwConnector)?.ProvidedOuterPortRef.Value;
        }

        public static IPortPrototype GetRightPortPrototype(this ISwConnector connector)
        {
            return connector is IAssemblySwConnector assembly ? assembly.RequesterIref.Value?.TargetRPortRef.Value as IPortPrototype
                : connector is IDelegationSwConnector delegation ? delegation.OuterPortRef.Value as IPortPrototype
                : (connector as IPassThroughSwConnector)?.RequiredOuterPortRef.Value;
        }

        /// <summary>The component of the assembly connector's provided port: its provider's context component.</summary>
        public static ISwComponentPrototype GetLeftComponentPrototype(this IAssemblySwConnector connector)
        {
            return connector.ProviderIref.Value?.ContextComponentRef.Value;
        }

        /// <summary>The component of the assembly connector's required port: its requester's context component.</summary>
        public static ISwComponentPrototype GetRightComponentPrototype(this IAssemblySwConnector connector)
        {
            return connector.RequesterIref.Value?.ContextComponentRef.Value;
        }

        private static IPortPrototype InnerPort(IPortInCompositionTypeInstanceRef innerPortIref)
        {
            return (innerPortIref as IPPortInCompositionInstanceRef)?.TargetPPortRef.Value as IPortPrototype
                ?? (innerPortIref as IRPortInCompositionInstanceRef)?.TargetRPortRef.Value as IPortPrototype;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    /// <summary>The com spec that a provided port has for a parameter.</summary>
    public static class ParameterSenderComSpecExtension
    {
        /// <summary>The parameter provide com spec that CreateOrGetParameterProvideComSpec made for the parameter, else null.</summary>
        public static IParameterProvideComSpec GetParameterSenderComSpec(this IPortPrototype port, IParameterDataPrototype parameter)
        {
            return ElementFactory.MadeFor(port, "ParameterProvideComSpec", parameter) as IParameterProvideComSpec;
        }
    }
}
