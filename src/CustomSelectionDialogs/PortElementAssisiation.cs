using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    /// <summary>
    /// Used to associate an element reference to a port element
    /// </summary>
    public struct PortElementAssisiation
    {
        #region Member

        /// <summary>
        /// Being a struct, a copy that has its Port or Element set changes only that copy. The
        /// default value holds null for both fields.
        /// </summary>
        private IPortPrototype port;
        private IBaseElement element;

        #endregion

        #region C'tor

        /// <summary>
        /// Default C'tor
        /// </summary>
        /// <param name="port">PortPrototype</param>
        /// <param name="element">PortPrototype referenced BaseElement</param>
        public PortElementAssisiation(IPortPrototype port, IBaseElement element)
        {
            // Neither argument is checked, so null is stored as given.
            this.port = port;
            this.element = element;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the <see cref="IPortPrototype"/>
        /// </summary>
        public IPortPrototype Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Returns the referenced <see cref="IBaseElement"/>
        /// </summary>
        public IBaseElement Element
        {
            get { return element; }
            set { element = value; }
        }

        #endregion
    }
}
