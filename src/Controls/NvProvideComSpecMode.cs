using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// Implementation that changes the ComSpec-Grid of a ProvidePort to the specific NvData ComSpec version. 
    /// </summary>
    internal class NvProvideComSpecMode : ComSpecMode
    {
        #region Constructors

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name = "view">The view this implementation is meant to work with.</param>
        public NvProvideComSpecMode(ComSpecGridControlViewModel view) :
            base(view)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a port to the ComSpec grid with a row for each of its NvData elements.
        /// </summary>
        internal override void AddPort(IPortPrototype port)
        {
            // The interface is cast to INvDataInterface without a check, so this mode must only be
            // given ports typed by an NvData interface; any other interface throws
            // InvalidCastException.
            foreach (IVariableDataPrototype nvData in ((INvDataInterface)port.GetInterface()).NvDatas)
            {
                // One row is added per NvData element in the interface's order, so an interface
                // with no NvData elements adds no rows for the port.
                AddWrapperForInterfaceElement(port, nvData);
            }
        }

        /// <summary>
        /// Adds the wrapper represents the given NvData
        /// </summary>
        private void AddWrapperForInterfaceElement(IPortPrototype port, IVariableDataPrototype operation)
        {
            elements.Add(new NvProvideComSpecRowWrapper(port, operation, ownerView));
        }

        /// <summary>
        /// The column header for the interface-element column reads as NvData in this mode.
        /// </summary>
        internal override string GetInterfaceElementHeader()
        {
            return Properties.Resources.ColumnHeaderNvData;
        }

        #endregion
    }
}
