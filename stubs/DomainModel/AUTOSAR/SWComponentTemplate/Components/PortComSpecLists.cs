// Stand-in for the host application's domain model (the com specs a port holds, and those its interface no longer
// has an element for): not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    /// <summary>The host's lists of the com specs of a port.</summary>
    public static class PortComSpecsExtension
    {
        public static IARListDescriptor<IPPortComSpec> GetProvidedComSpecs(this IPortPrototype port)
        {
            return ComSpecs<IPPortComSpec>(port);
        }

        public static IARListDescriptor<IRPortComSpec> GetRequiredComSpecs(this IPortPrototype port)
        {
            return ComSpecs<IRPortComSpec>(port);
        }

        /// <summary>Whether the port holds com specs for elements its interface no longer holds; each gets a message in <paramref name="messages"/> where given.</summary>
        public static bool ContainsInvalidComSpecs(this IPortPrototype port, IList<RawMessage> messages)
        {
            List<IPortComSpec> invalid = InvalidComSpecs(port);
            invalid.ForEach(comSpec => messages?.Add(RawMessage.FromText($"The com spec {comSpec.ElementType} is for an element the port's interface no longer holds.", Severity.Error)));
            return invalid.Count > 0;
        }

        /// <summary>Deletes the port's com specs for elements its interface no longer holds.</summary>
        public static ElementCheckResult TryCleanupComSpecs(this IPortPrototype port)
        {
            InvalidComSpecs(port).ForEach(comSpec => comSpec.Delete());
            return ElementCheckResult.Empty;
        }

        /// <summary>The port's com specs whose element (data element, operation, mode group, ...) its interface no longer holds.</summary>
        private static List<IPortComSpec> InvalidComSpecs(IPortPrototype port)
        {
            IPortInterface portInterface = port.GetInterface();
            List<object> held = portInterface == null ? new List<object>() : ElementFactory.Held(portInterface).ToList();
            return ElementFactory.Made(port).OfType<IPortComSpec>().Where(comSpec => !held.Contains(ElementFactory.ItemOf(port, comSpec))).ToList();
        }

        /// <summary>The port's com specs of the kind (those made for its interface's elements); one removed from the list is deleted from the port.</summary>
        private static IARListDescriptor<T> ComSpecs<T>(IPortPrototype port) where T : class
        {
            var comSpecs = new ListDescriptor<T>(port);
            foreach (T comSpec in ElementFactory.Made(port).OfType<T>())
            {
                comSpecs.Add(comSpec);
            }

            T[] held = comSpecs.ToArray();
            comSpecs.CollectionChanged += (sender, e) =>
            {
                foreach (T removed in held.Where(comSpec => !comSpecs.Contains(comSpec)))
                {
                    ((IBaseElement)removed).Delete();
                }
            };
            return comSpecs;
        }
    }
}
