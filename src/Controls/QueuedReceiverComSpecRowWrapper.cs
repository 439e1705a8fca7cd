using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// a wrapper for an interface element when the communication of that element is a queued reception
    /// </summary>
    /// <seealso cref="ReceiverComSpecRowWrapper" />
    internal class QueuedReceiverComSpecRowWrapper : ReceiverComSpecRowWrapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueuedReceiverComSpecRowWrapper" /> class.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="de">The data element.</param>
        /// <param name="view"></param>
        internal QueuedReceiverComSpecRowWrapper(IPortPrototype port, IVariableDataPrototype de, ComSpecGridControlViewModel view) : base(port, de, view)
        {
            // The cast yields null when the existing receiver ComSpec is not a queued one, so the
            // row then counts as having no ComSpec.
            ComSpec = port.GetReceiverComSpec(de) as IQueuedReceiverComSpec;
        }

        protected IQueuedReceiverComSpec ComSpec { get; set; }

        internal override object GetComSpec()
        {
            return this.ComSpec;
        }

        /// <summary>
        /// Gets or sets the length of the queue.
        /// </summary>
        /// <value>The length of the queue.</value>
        public override uint? QueueLength
        {
            get
            {
                // Null when there is no ComSpec, which leaves the queue length cell empty.
                return ComSpec?.QueueLength.Value;
            }
            set
            {
                // Only reachable while QueueLengthEnabled is true, that is, while a ComSpec
                // exists. TrySet may reject the value, in which case the model is left unchanged.
                ComSpec.QueueLength.TrySet(value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [queue length enabled].
        /// </summary>
        /// <value><c>true</c> if [queue length enabled]; otherwise, <c>false</c>.</value>
        public override bool QueueLengthEnabled
        {
            get
            {
                return ComSpecExists;
            }
        }

        /// <summary>
        /// Create returns the existing queued ComSpec if one is present. Delete requires that one
        /// exists.
        /// </summary>
        internal override void CreateComSpec(bool create)
        {
            if (create)
                ComSpec = port.CreateOrGetQueuedReceiverComSpec(this.DataElement);
            else
            {
                ComSpec.Delete();
                ComSpec = null;
            }
        }

        /// <summary>
        /// This override does not call the base method, so only the queued ComSpec is rechecked.
        /// </summary>
        internal override void RevalidateAfterSubDialog()
        {
            if (this.ComSpec != null)
            {
                if (!ComSpec.CheckThis())
                {
                    this.ComSpec = null;
                }
            }

            this.OnPropertyChanged(string.Empty);
        }

        protected internal override IReceiverComSpec GetReceiverComSpec()
        {
            return ComSpec;
        }

        /// <summary>
        /// Queued reception has no init value, so a fixed marker is shown instead.
        /// </summary>
        public override string InitValue { get { return "n/a"; } }
    }
}
