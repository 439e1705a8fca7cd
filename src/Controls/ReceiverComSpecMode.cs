/*
 * Builds the grid rows for receiving ports, one per data element of the port's sender-receiver
 * interface. AddPort walks the data elements, and each one gets a queued or non-queued receiver
 * row depending on its implementation policy. Each row is tied to this mode's owner view and added
 * to the shared elements list.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// an instance of <see cref="ComSpecMode"/> for displaying and editing the receiving communication of an interface element
    /// </summary>
    /// <seealso cref="ComSpecMode" />
    internal class ReceiverComSpecMode : ComSpecMode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverComSpecMode" /> class.
        /// </summary>
        internal ReceiverComSpecMode(ComSpecGridControlViewModel view) : base(view)
        {
        }

        internal override void AddPort(IPortPrototype port)
        {
            // The direct cast assumes a sender-receiver interface; any other interface type raises
            // InvalidCastException.
            foreach (IVariableDataPrototype de in ((ISenderReceiverInterface)port.GetInterface()).DataElements)
            {
                this.AddWrapperForInterfaceElement(port, de);
            }
        }

        private void AddWrapperForInterfaceElement(IPortPrototype port, IVariableDataPrototype de)
        {
            // Only the QUEUED policy selects the queued row; every other policy value falls
            // through to the non-queued row.
            if (de.GetSwImplPolicy() == DomainModel.AUTOSAR.DataDictionary.SwImplPolicyEnum.QUEUED)
            {
                this.elements.Add(new QueuedReceiverComSpecRowWrapper(port, de, ownerView));
            }
            else
            {
                this.elements.Add(new NonQueuedReceiverComSpecRowWrapper(port, de, ownerView));
            }
        }

        internal override string GetInterfaceElementHeader()
        {
            // Header text for the interface element column comes from the resources.
            return Properties.Resources.ColumnHeaderDataElement;
        }
    }
}
