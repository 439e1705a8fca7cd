/*
 * Represents a data element whose sending is queued as a grid row, keeping a typed com spec beside
 * the base sender wrapper. The constructor looks up the port's sender com spec for the element and
 * keeps it only when it is an IQueuedSenderComSpec. GetComSpec and GetSenderComSpec expose that
 * field, CreateComSpec creates or deletes it, and RevalidateAfterSubDialog checks it after the
 * base has revalidated.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// a wrapper for an interface element when the communication of that element is a queued sending
    /// </summary>
    /// <seealso cref="SenderComSpecRowWrapper" />
    public class QueuedSenderComSpecRowWrapper : SenderComSpecRowWrapper
    {
        /// <summary>
        /// Null when the port has no sender com spec for the element or the existing one is not
        /// queued, because the as-cast yields null.
        /// </summary>
        private IQueuedSenderComSpec comSpec;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueuedSenderComSpecRowWrapper" /> class.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="de">The data element.</param>
        /// <param name="view"></param>
        public QueuedSenderComSpecRowWrapper(IPortPrototype port, IVariableDataPrototype de, ComSpecGridControlViewModel view) : base(port, de, view)
        {
            this.comSpec = port.GetSenderComSpec(de) as IQueuedSenderComSpec;
        }

        internal override object GetComSpec()
        {
            return this.comSpec;
        }

        internal override ISenderComSpec GetSenderComSpec()
        {
            return this.comSpec;
        }

        internal override void CreateComSpec(bool create)
        {
            if (create)
                comSpec = port.CreateOrGetQueuedSenderComSpec(this.DataElement);
            else
            {
                // This branch needs an existing com spec.
                comSpec.Delete();
                comSpec = null;
            }
        }

        internal override void RevalidateAfterSubDialog()
        {
            // The base revalidates its own state first; this field is checked afterwards and
            // dropped if it fails CheckThis.
            base.RevalidateAfterSubDialog();
            if (this.comSpec != null)
            {
                if (!comSpec.CheckThis())
                {
                    this.comSpec = null;
                }
            }
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Queued sender rows show no init value.
        /// </summary>
        public override string InitValue { get { return null; } }

        public override void Dispose()
        {
            // The field is cleared before base disposal.
            this.comSpec = null;
            base.Dispose();
        }
    }

}
