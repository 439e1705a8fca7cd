/*
 * Fills the com spec grid for sender ports of a service interface. Each event gets an
 * AdaptiveQueuedSenderComSpecRowWrapper, then each field with a notifier gets an
 * AdaptiveFieldSenderComSpecRowWrapper, all added to the shared element list in that order. Fields
 * whose HasNotifier is unset count as having none and get no row.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class AdaptiveQueuedAndFieldSenderComSpecMode
        : ComSpecMode
    {
        #region Constructor
        
        internal AdaptiveQueuedAndFieldSenderComSpecMode(ComSpecGridControlViewModel view) : base(view)
        {
        }
        #endregion

        #region CreateWrappers

        internal override void AddPort(IPortPrototype port)
        {
            IServiceInterface serviceInterface = (IServiceInterface)port.GetInterface();
            foreach (IVariableDataPrototype eventElement in serviceInterface.Events)
            {
                this.AddWrapperForInterfaceElement(port, eventElement);
            }
            // GetValueOrDefault turns an unset flag into false, so only fields explicitly marked
            // as having a notifier appear.
            foreach (IField fieldElement in serviceInterface.Fields.Where(field => field.HasNotifier.Value.GetValueOrDefault()))
            {
                this.AddWrapperForInterfaceElement(port, fieldElement);
            }
        }

        /// <summary>
        /// Overloads are chosen by the static argument type, so events and fields reach different
        /// row classes.
        /// </summary>
        private void AddWrapperForInterfaceElement(IPortPrototype port, IVariableDataPrototype de)
        {
            this.elements.Add(new AdaptiveQueuedSenderComSpecRowWrapper(port, de, this.ownerView));
        }

        private void AddWrapperForInterfaceElement(IPortPrototype port, IField field)
        {
            this.elements.Add(new AdaptiveFieldSenderComSpecRowWrapper(port, field, this.ownerView));
        }

        #endregion

        internal override string GetInterfaceElementHeader()
        {
            //Name of an Event (in SWC) or Notifier (in Service)
            return Resources.ColumnHeaderEventOrNotifier;
        }
    }
}
