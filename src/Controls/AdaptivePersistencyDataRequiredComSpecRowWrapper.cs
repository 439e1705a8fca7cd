/*
 * Concrete row for a persistency data element on a required port, binding the base row to a
 * persistency data required com spec. It looks up the existing com spec at construction, creates
 * or deletes it when the grid toggles it, and reads the init value from it. After a sub-dialog the
 * com spec is checked again and dropped from the row if it no longer validates.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class AdaptivePersistencyDataRequiredComSpecRowWrapper
         : AdaptivePersistencyDataComSpecRowWrapper
    {
        #region Constructor
        public AdaptivePersistencyDataRequiredComSpecRowWrapper(
            IPortPrototype port,
            IPersistencyDataElement dataElement,
            ComSpecGridControlViewModel view)
            : base(port, dataElement, view)
        {
            // May yield no com spec; the base members then treat the row as having none.
            this.ComSpec = port.GetPersistencyDataRequiredComSpec(dataElement);
        }
        #endregion Constructor
        #region Create ComSpec

        /// <summary>
        /// True creates the com spec or reuses an existing one; false deletes it from the model and
        /// clears the reference.
        /// </summary>
        internal override void CreateComSpec(bool create)
        {
            if (create)
            {
                this.ComSpec = this.port.CreateOrGetPersistencyDataRequiredComSpec(this.DataElement);
            }
            else
            {
                ((IPersistencyDataRequiredComSpec)this.ComSpec).Delete();
                this.ComSpec = null;
            }
        }
        #endregion Create ComSpec

        #region Validate

        /// <summary>
        /// A com spec that fails CheckThis is only dropped from this row, not deleted; the
        /// empty-name notification then refreshes every binding either way.
        /// </summary>
        internal override void RevalidateAfterSubDialog()
        {
            IPersistencyDataRequiredComSpec receiverComSpec = this.ComSpec as IPersistencyDataRequiredComSpec;
            if (receiverComSpec != null)
            {
                bool isComSpecValid = ((IPortComSpec)receiverComSpec).CheckThis(null);
                if (!isComSpecValid)
                {
                    this.ComSpec = null;
                }
            }
            this.OnPropertyChanged(string.Empty);
        }
        #endregion Validate
        #region InitValue

        /// <summary>
        /// Null without a com spec; otherwise the com spec's InitValue reference, which is itself
        /// null when no init value is set.
        /// </summary>
        protected override IValueSpecification InitValueSpecification
        {
            get
            {
                IPersistencyDataRequiredComSpec spec = (IPersistencyDataRequiredComSpec)this.ComSpec;
                if (spec == null)
                {
                    return null;
                }
                else
                {
                    return spec.InitValue.Value;
                }
            }
        }
        #endregion InitValue
    }
}
