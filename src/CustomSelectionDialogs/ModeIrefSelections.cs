namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using System.Collections.Generic;

    /// <summary>
    /// The <see cref="ModeIrefSelections"/> class are a special list class extended with specific
    /// get methods. The elements inside this list are from type <see cref="ModeIrefSelection"/>.
    /// </summary>
    public class ModeIrefSelections : List<ModeIrefSelection>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModeIrefSelections"/> class.
        /// Default constructor.
        /// </summary>
        public ModeIrefSelections() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModeIrefSelections"/> class.
        /// A constructor that includes a collection of
        /// <see cref="ModeIrefSelections"/> items.
        /// </summary>
        /// <param name="collection">Parameter that defines the collection of
        /// <see cref="ModeIrefSelections"/> items to be handled with this list.</param>
        public ModeIrefSelections(IEnumerable<ModeIrefSelection> collection) : base(collection) { }

        /// <summary>
        /// Gets the mode iref selection for the mode declaration and separated r port prototype.
        /// </summary>
        /// <param name="modeDeclaration">Parameter that defines the mode declaration for which the corresponding
        /// mode iref selection should be returned.</param>
        /// <param name="port">Parameter that defines the separated r port prototype for which the corresponding
        /// mode iref selection should be returned.</param>
        /// <returns>The mode iref selection as a <see cref="ModeIrefSelection"/> element.</returns>
        public ModeIrefSelection this[IModeDeclaration modeDeclaration, IAbstractRequiredPortPrototype port]
        {
            // The indexer returns null rather than throwing when no selection exists for the pair,
            // so callers must check the result.
            get
            {
                ModeIrefSelection modeIref = null;
                TryGetModeIref(modeDeclaration, port, out modeIref);
                return modeIref;
            }
        }

        /// <summary>
        /// Creates an add a new <see cref="ModeIrefSelections"/> element to the current container instance.
        /// </summary>
        /// <param name="modeDeclaration">Parameter that defines the
        /// mode declaration that the new mode iref selection element should be created with.</param>
        /// <param name="rPortPrototype">Parameter that defines the
        /// separated r port prototype that the new mode iref selection element should be created with.</param>
        /// <param name="isSelected">Parameter that defines if the new mode iref selection element
        /// should be set to selected. The default value is false.</param>
        public void CreateAdd(IModeDeclaration modeDeclaration, IAbstractRequiredPortPrototype rPortPrototype, bool isSelected = false)
        {
            // No duplicate check is made here, so calling this twice for the same pair stores two
            // entries, and only the first is found by lookups.
            this.Add(ModeIrefSelection.Create(modeDeclaration, rPortPrototype, isSelected));
        }

        /// <summary>
        /// Tells if a <see cref="ModeIrefSelections"/> element exists with the expected mode declaration and
        /// the expected separated r port prototype.
        /// </summary>
        /// <param name="modeDeclaration">Parameter that defines the
        /// mode declaration that should be checked for an existing <see cref="ModeIrefSelection"/> element.</param>
        /// <param name="port">Parameter that defines the
        /// separated r port prototype that should be checked for an existing <see cref="ModeIrefSelection"/> element.</param>
        /// <returns>True when the expected mode iref selection element exists; otherwise false.</returns>
        public bool ContainsModeDeclaration(IModeDeclaration modeDeclaration, IAbstractRequiredPortPrototype port)
        {
            ModeIrefSelection modeIref = null;
            // The null check repeats a rule that TryGetModeIref already keeps, since it returns
            // true only after assigning a found item.
            return TryGetModeIref(modeDeclaration, port, out modeIref) && modeIref != null;
        }

        /// <summary>
        /// Tries to get an existing <see cref="ModeIrefSelections"/> element with the expected mode declaration and
        /// the expected separated r port prototype.
        /// </summary>
        /// <param name="modeDeclaration">Parameter that defines the
        /// mode declaration that the out result mode iref selection element should be checked for.</param>
        /// <param name="port">Parameter that defines the
        /// separated r port prototype that the out result mode iref selection element should be checked for.</param>
        /// <param name="modeIref">Out result parameter that defines the
        /// expected mode iref selection element; otherwise null.</param>
        /// <returns>True when the expected mode iref selection element exists; otherwise false.</returns>
        public bool TryGetModeIref(IModeDeclaration modeDeclaration, IAbstractRequiredPortPrototype port, out ModeIrefSelection modeIref)
        {
            modeIref = null;
            // The scan is linear and returns the first match in list order, so if duplicate pairs
            // are added, later ones are never returned.
            foreach (ModeIrefSelection item in this)
            {
                // A null mode declaration or null port never matches, so lookups with either
                // argument null return false and leave the result null.
                if (modeDeclaration != null && item.ModeDeclaration.SdId.Equals(modeDeclaration.SdId))
                {
                    if (port != null && item.RPortPrototype.SdId.Equals(port.SdId))
                    {
                        modeIref = item;
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
