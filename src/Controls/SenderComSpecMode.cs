/*
 * Fills a com-spec grid with rows for a sender port. Each data element of the port's
 * sender-receiver interface becomes one row wrapper, queued or non-queued according to the
 * element's implementation policy, and is appended to the inherited elements list.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

    internal class SenderComSpecMode : ComSpecMode
    {
        public SenderComSpecMode(ComSpecGridControlViewModel view) : base(view)
        {
        }

        internal override void AddPort(IPortPrototype port)
        {
            // The port's interface must be an ISenderReceiverInterface; any other interface makes
            // this cast throw InvalidCastException.
            foreach (var de in ((ISenderReceiverInterface)port.GetInterface()).DataElements)
            {
                this.AddWrapperForInterfaceElement(port, de);
            }
        }

        private void AddWrapperForInterfaceElement(IPortPrototype port, DomainModel.AUTOSAR.SWComponentTemplate.Datatype.IVariableDataPrototype de)
        {
            // Only QUEUED gets the queued wrapper; every other policy value falls to the
            // non-queued one.
            if (de.GetSwImplPolicy() == DomainModel.AUTOSAR.DataDictionary.SwImplPolicyEnum.QUEUED)
            {
                this.elements.Add(new QueuedSenderComSpecRowWrapper(port, de, this.ownerView));
            }
            else
            {
                this.elements.Add(new NonQueuedSenderComSpecRowWrapper(port, de, this.ownerView));
            }
        }

        internal override string GetInterfaceElementHeader()
        {
            return Resources.ColumnHeaderDataElement;
        }
    }
}
