/*
 * Queued receiver row for service interfaces, bound either to an event or to a field's notifier.
 * The event constructor passes the event to the base, while the field constructor passes null and
 * keeps the field here, so DataElement being null marks a field row. Creation, the interface
 * element, the row label and the two editable properties DataUpdatePeriod and ReceiverIntent all
 * branch on that case or on the receiver com spec being present.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using System;
using System.Globalization;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class AdaptiveQueuedReceiverComSpecRowWrapper : QueuedReceiverComSpecRowWrapper
    {
        #region Constructor
        internal AdaptiveQueuedReceiverComSpecRowWrapper(
            IPortPrototype port,
            IVariableDataPrototype eventElement,
            ComSpecGridControlViewModel view)
            : base(port, eventElement, view)
        {
        }
        /// <summary>
        /// The com spec found for the field is kept only if it is a queued receiver com spec; the
        /// as-cast yields null otherwise.
        /// </summary>
        internal AdaptiveQueuedReceiverComSpecRowWrapper(
            IPortPrototype port,
            IField fieldElement,
            ComSpecGridControlViewModel view)
            : base(port, null, view)
        {
            this.fieldElement = fieldElement;
            this.ComSpec = port.GetReceiverComSpec(fieldElement) as IQueuedReceiverComSpec;
        }
        #endregion Constructor

        private IField fieldElement;
        #region Create ComSpec

        /// <summary>
        /// Creates through the overload for whichever element the row is bound to; if neither is
        /// set, creating does nothing.
        /// </summary>
        internal override void CreateComSpec(bool create)
        {                                                              
            if (create)
            {
                if (this.DataElement != null)
                {
                    this.ComSpec = this.port.CreateOrGetQueuedReceiverComSpec(this.DataElement);
                }
                else if (this.fieldElement != null)
                {
                    this.ComSpec = this.port.CreateOrGetQueuedReceiverComSpec(this.fieldElement);
                }
            }
            else
            {
                this.ComSpec.Delete();
                this.ComSpec = null;
            }
        }
        #endregion Create ComSpec

        #region GetInterfaceElement

        protected internal override IIdentifiable GetInterfaceElement()
        {
            if (this.DataElement != null)
            {
                return this.DataElement;
            }
            else
            {
                return this.fieldElement;
            }
        }

        #endregion GetInterfaceElement

        #region DataUpdatePeriod
        /// <summary>
        /// Holds the last text read or written.
        /// </summary>
        private String dataUpdatePeriod;
        public String DataUpdatePeriod
        {
            get
            {
                if (this.GetReceiverComSpec() != null)
                {
                    // The period is formatted with the invariant culture, so 0.5 shows as "0.5";
                    // missing reception props or period give null.
                    this.dataUpdatePeriod = this.GetReceiverComSpec().ReceptionProps.Value?.DataUpdatePeriod.Value?.ToString(NumberFormatInfo.InvariantInfo);
                    return this.dataUpdatePeriod;
                }
                return null;
            }
            set
            {
                IReceiverComSpec receiverComSpec = this.GetReceiverComSpec();
                if (receiverComSpec == null)
                {
                    return;
                }
                // Reception props may not exist yet; they are only created below when a non-empty
                // value is written.
                IReceptionComSpecProps props = this.GetReceiverComSpec()?.ReceptionProps.Value;
                // Clearing removes just the period and never creates props that are missing.
                if (string.IsNullOrEmpty(value))
                {
                    props?.DataUpdatePeriod.TrySet(null);
                    return;
                }
                if (props == null)
                {
                    props = receiverComSpec.ReceptionProps.SetNew(false);
                }
                // Parsed with the invariant culture, so a point is the decimal separator: "0.01"
                // stores 0.01.
                props.DataUpdatePeriod.TrySet(Double.Parse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo));

                this.dataUpdatePeriod = value;
            }
        }

        /// <summary>
        /// Reads NOT_SET without a com spec; writes are ignored without one, otherwise stored and
        /// announced.
        /// </summary>
        public ReceiverIntentEnum ReceiverIntent
        {
            get
            {
                if (this.GetReceiverComSpec() != null)
                {
                    return this.GetReceiverComSpec().ReceiverIntent.Value;
                }
                return ReceiverIntentEnum.NOT_SET;
            }
            set
            {
                if (this.GetReceiverComSpec() == null)
                {
                    return;
                }
                this.GetReceiverComSpec().ReceiverIntent.TrySet(value);
                OnPropertyChanged("ReceiverIntent");
            }
        }

        #endregion Precision DataUpdatePeriod

        #region ElementImplementation
        /// <summary>
        /// Labels the row by kind: an event row gets " (Event)" and a notifier row " (Notifier)"; a
        /// row bound to neither shows an empty string.
        /// </summary>
        public override String InterfaceElement
        {
            get
            {
                if (this.DataElement != null)
                {
                    return base.InterfaceElement + " (Event)";
                }
                else if (this.fieldElement != null)
                {
                    return base.InterfaceElement + " (Notifier)";//Field ist die Ebene höher, das Item hier aber der Notifier 
                }
                return String.Empty;
            }
        }

        #endregion ElementImplementation
        #region DisposeManaged

        /// <summary>
        /// Drops the field reference before the base releases its own resources.
        /// </summary>
        public override void Dispose()
        {
            this.fieldElement = null;
            base.Dispose();
        }

        #endregion DisposeManaged
    }
}
