// Stand-in for the host application's core (references, ECU configurations): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>
    /// Whether a reference reaches its target. The callers name an unset reference in several ways
    /// (ReferenceIsUnset, NotSpecified, NoReference, ...): here they are one value.
    /// </summary>
    public enum ORTargetAccessErrorKind
    {
        NoError,
        ReferenceIsUnset,
        BrokenReference,
        InvalidType,
        Success = NoError,
        NotSpecified = ReferenceIsUnset,
        NoReference = ReferenceIsUnset,
        NoReferenceValue = ReferenceIsUnset,
        Unset = ReferenceIsUnset,
    }

    public partial interface IBaseElement
    {
        bool CheckDelete();
    }

    /// <summary>An ECU configuration: the context some dialogs open in.</summary>
    public partial interface IEcuConfiguration : IIdentifiable
    {
        /// <summary>The composition that holds the ECU's flat view.</summary>
        IBaseElement GetEcuFlatViewType();
        bool IsDerivedFromSourceSystem(IBaseElement element);
        bool CanBeAddedToEcuFlatView(IBaseElement element);
    }
}
