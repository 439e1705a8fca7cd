using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Pairs a mode declaration group prototype with the provided port that carries it. The port is
    /// provided, not required.
    /// </summary>
    public struct ModeDeclarationGroupStruct
    {
        #region properties

        /// <summary>
        /// Gets or sets the mode-declaration group prototype.
        /// </summary>
        /// <value>The mode-declaration group prototype.</value>
        public IModeDeclarationGroupPrototype ModeDeclarationGroup { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IAbstractProvidedPortPrototype"/>.
        /// </summary>
        /// <value>The port.</value>
        public IAbstractProvidedPortPrototype Port { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Creates the specified mode-declaration group prototype.
        /// </summary>
        /// <param name="modeDeclarationGroup">The mode-declaration group prototype.</param>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public static ModeDeclarationGroupStruct Create(IModeDeclarationGroupPrototype modeDeclarationGroup, IAbstractProvidedPortPrototype port)
        {
            // This is a value type, so every copy carries its own pair of references.
            return new ModeDeclarationGroupStruct() {ModeDeclarationGroup = modeDeclarationGroup, Port = port};
        }

        #endregion
    }
}
