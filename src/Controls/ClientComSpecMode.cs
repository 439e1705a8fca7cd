/*
 * Fills the grid for a required client/server port with one ClientComSpecRowWrapper per operation
 * of the port's interface, and supplies the operation column header.
 */
using System.Collections.Generic;

using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class ClientComSpecMode : ComSpecMode
    {
        internal ClientComSpecMode(ComSpecGridControlViewModel view) : base(view)
        {
        }

        internal override void AddPort(IPortPrototype port)
        {
            // The cast expects a client/server interface; ComSpecGridControlViewModel.CreateMode
            // assigns this mode when the port's interface is an IClientServerInterface and the
            // port is not provided.
            IEnumerable<IClientServerOperation> operations
                = ((IClientServerInterface) port.GetInterface()).Operations;
            foreach (IClientServerOperation operation in operations)
            {
                AddWrapperForInterfaceElement(port, operation);
            }
        }

        private void AddWrapperForInterfaceElement(IPortPrototype port, IClientServerOperation operation)
        {
            elements.Add(new ClientComSpecRowWrapper(port, operation, ownerView));
        }

        internal override string GetInterfaceElementHeader()
        {
            return Resources.ColumnHeaderOperation;
        }
    }
}
