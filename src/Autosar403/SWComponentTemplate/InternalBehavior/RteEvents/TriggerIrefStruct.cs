using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Pairs a trigger with the required port it arrives on.
    /// </summary>
    public struct TriggerIrefStruct
    {
        #region properties

        /// <summary>
        /// Gets or sets the <see cref="ITrigger"/>.
        /// </summary>
        /// <value>The trigger.</value>
        public ITrigger Trigger { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IAbstractRequiredPortPrototype"/>.
        /// </summary>
        /// <value>The port.</value>
        public IAbstractRequiredPortPrototype Port { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Creates the specified trigger.
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public static TriggerIrefStruct Create(ITrigger trigger, IAbstractRequiredPortPrototype port)
        {
            // This is a value type, so every copy carries its own pair of references.
            return new TriggerIrefStruct() {Trigger = trigger, Port = port};
        }

        #endregion
    }
}
