using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Pairs a variable data prototype with the required port it is received on.
    /// </summary>
    public struct DataElementStruct
    {
        #region properties

        /// <summary>
        /// Gets or sets the variable data.
        /// </summary>
        /// <value>The variable data.</value>
        public IVariableDataPrototype VariableData { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public IAbstractRequiredPortPrototype Port { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Creates the specified variable data.
        /// </summary>
        /// <param name="variableData">The variable data.</param>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public static DataElementStruct Create(IVariableDataPrototype variableData, IAbstractRequiredPortPrototype port)
        {
            // This is a value type, so every copy carries its own pair of references.
            return new DataElementStruct() {VariableData = variableData, Port = port};
        }

        #endregion
    }
}
