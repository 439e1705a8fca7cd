/*
 * Queued sender row for an event of a service interface; it keeps all of the base behaviour and
 * only marks the row label as an event.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class AdaptiveQueuedSenderComSpecRowWrapper : QueuedSenderComSpecRowWrapper
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AdaptiveQueuedSenderComSpecRowWrapper"/> class.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="de">The event.</param>
        /// <param name="view">The view.</param>
        internal AdaptiveQueuedSenderComSpecRowWrapper(
            IPortPrototype port,
            IVariableDataPrototype de,
            ComSpecGridControlViewModel view)
            : base(port, de, view)
        {
        }
        #endregion Constructor

        #region ElementImplementation
        /// <summary>
        /// Appends " (Event)" to the base text so event rows differ from the notifier rows in the
        /// same grid.
        /// </summary>
        public override string InterfaceElement
        {
            get
            {
                return base.InterfaceElement + " (Event)";
            }
        }
        #endregion ElementImplementation
    }
}
