/*
 * Fills the com spec grid for required persistency ports: for each data element of the port's
 * key-value storage interface it adds one AdaptivePersistencyDataRequiredComSpecRowWrapper to the
 * shared element list. The port's interface must be a key-value storage interface, otherwise the
 * cast in AddPort throws.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal class AdaptivePersistencyDataRequiredComSpecMode
        : ComSpecMode
    {
        #region Constructor
        public AdaptivePersistencyDataRequiredComSpecMode(ComSpecGridControlViewModel viewModel) : base(viewModel)
        {

        }
        #endregion

        #region Methods for creating a ComSpec row wrapper

        internal override void AddPort(IPortPrototype port)
        {
            // One row per data element; an interface with no data elements adds no rows.
            foreach (IPersistencyDataElement item in ((IPersistencyKeyValueStorageInterface)port.GetInterface()).DataElements)
            {
                AddWrapperForInterfaceElement(port, item);
            }
        }

        private void AddWrapperForInterfaceElement(IPortPrototype port, IPersistencyDataElement dataElement)
        {
            this.elements.Add(new AdaptivePersistencyDataRequiredComSpecRowWrapper(port, dataElement, this.ownerView));
        }
        #endregion


        #region Misc
        internal override string GetInterfaceElementHeader()
        {
            // Storage Data Element
            return Resources.ColumnHeaderDataElement;
        }
        #endregion
    }
}
