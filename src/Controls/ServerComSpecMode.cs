/*
 * Fills a com-spec grid with rows for a server port. Each operation of the port's client-server
 * interface gets one ServerComSpecRowWrapper in the inherited elements list, and the operation
 * caption heads the interface column.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class ServerComSpecMode : ComSpecMode
    {
        public ServerComSpecMode(ComSpecGridControlViewModel view) : base(view)
        {
        }

        internal override void AddPort(IPortPrototype port)
        {
            // The interface must be an IClientServerInterface, or the cast throws
            // InvalidCastException.
            foreach (var operation in ((IClientServerInterface)port.GetInterface()).Operations)
            {
                this.AddWrapperForInterfaceElement(port, operation);
            }
        }
        private void AddWrapperForInterfaceElement(IPortPrototype port, IClientServerOperation operation)
        {
            this.elements.Add(new ServerComSpecRowWrapper(port, operation, this.ownerView));
        }

        internal override string GetInterfaceElementHeader()
        {
            return Resources.ColumnHeaderOperation;
        }
    }
}
