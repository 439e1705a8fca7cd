/*
 * Fills the com spec grid for receiver ports of a service interface, adding rows for every event
 * first and then for each field that has a notifier. Unlike the sender mode, both kinds use
 * AdaptiveQueuedReceiverComSpecRowWrapper, and the constructor overload taken decides whether the
 * row is bound to an event or a field.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class AdaptiveQueuedReceiverComSpecMode
        : ComSpecMode
    {
        #region Constructor
        internal AdaptiveQueuedReceiverComSpecMode(ComSpecGridControlViewModel view) : base(view)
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
            // An unset HasNotifier reads as false, so such fields get no row.
            foreach (IField fieldElement in serviceInterface.Fields.Where(field => field.HasNotifier.Value.GetValueOrDefault()))
            {
                this.AddWrapperForInterfaceElement(port, fieldElement);
            }
        }

        private void AddWrapperForInterfaceElement(IPortPrototype port, IVariableDataPrototype de)
        {
            this.elements.Add(new AdaptiveQueuedReceiverComSpecRowWrapper(port, de, this.ownerView));
        }

        /// <summary>
        /// Selects the field constructor, which leaves the row's data element null and remembers
        /// the field instead.
        /// </summary>
        private void AddWrapperForInterfaceElement(IPortPrototype port, IField field)
        {
            this.elements.Add(new AdaptiveQueuedReceiverComSpecRowWrapper(port, field, this.ownerView));

        }

        #endregion

        internal override string GetInterfaceElementHeader()
        {
            return Resources.ColumnHeaderEventOrNotifier;
        }

    }
}
