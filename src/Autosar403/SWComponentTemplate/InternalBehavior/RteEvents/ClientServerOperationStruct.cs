using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Pairs a client/server operation with the provided port it is reached through.
    /// </summary>
    public struct ClientServerOperationStruct
    {
        #region properties

        /// <summary>
        /// Gets or sets the <see cref="IClientServerOperation"/>.
        /// </summary>
        /// <value>The client server operation.</value>
        public IClientServerOperation ClientServerOperation { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IAbstractProvidedPortPrototype"/>.
        /// </summary>
        /// <value>The port.</value>
        public IAbstractProvidedPortPrototype Port { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Creates the specified client server operation.
        /// </summary>
        /// <param name="clientServerOperation">The client server operation.</param>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public static ClientServerOperationStruct Create(IClientServerOperation clientServerOperation, IAbstractProvidedPortPrototype port)
        {
            // This is a value type, so every copy carries its own pair of references.
            return new ClientServerOperationStruct {ClientServerOperation = clientServerOperation, Port = port};
        }
        #endregion
    }
}
