using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// Implementation that changes the ComSpec-Grid of a RequirePort to the specific NvData ComSpec version. 
    /// </summary>
    internal class NvRequireComSpecMode : ComSpecMode
    {
        #region Constructors

        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name = "view">The view this implementation is meant to work with.</param>
        public NvRequireComSpecMode(ComSpecGridControlViewModel view) :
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
            // Throws InvalidCastException for ports whose interface is not an NvData interface, so
            // only NvData require ports belong in this mode.
            foreach (IVariableDataPrototype nvData in ((INvDataInterface)port.GetInterface()).NvDatas)
            {
                // Adds one row per NvData element; an interface without elements adds no rows.
                AddWrapperForInterfaceElement(port, nvData);
            }
        }

        /// <summary>
        /// Adds the wrapper represents the given NvData
        /// </summary>
        private void AddWrapperForInterfaceElement(IPortPrototype port, IVariableDataPrototype operation)
        {
            elements.Add(new NvRequireComSpecRowWrapper(port, operation, ownerView));
        }

        /// <summary>
        /// Require ports use the same NvData column header as provide ports.
        /// </summary>
        internal override string GetInterfaceElementHeader()
        {
            return Properties.Resources.ColumnHeaderNvData;
        }

        #endregion
    }
}
