// Stand-in for the host application's domain model (the com specs a port holds): not part of this project.
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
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
