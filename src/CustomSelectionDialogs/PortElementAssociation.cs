/*
 * Pairs a port prototype with a related base element. Being a struct, it is copied on assignment,
 * so setting Port or Element on a copy leaves the original unchanged. A default instance holds two
 * nulls.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    public struct PortElementAssociation
    {
        private IPortPrototype port;
        private IBaseElement element;

        public PortElementAssociation(IPortPrototype port, IBaseElement element)
        {
            this.port = port;
            this.element = element;
        }
        
        public IPortPrototype Port { get => port; set => port = value; }
        public IBaseElement Element { get => element; set => element = value; }
    }
}
