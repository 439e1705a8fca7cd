// Stand-in for the host application's entity foundation (references): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>Where a reference points to as it is written in the exchanged file.</summary>
    public partial class ReferenceExportInformation
    {
        internal ReferenceExportInformation(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>The state of a reference: its target, or why the target cannot be reached.</summary>
    public partial class ObjectReferenceState
    {
        private ObjectReferenceState(IReferrable target, ORTargetAccessErrorKind accessError, string messageText, string path)
        {
            Target = target;
            AccessError = accessError;
            MessageText = messageText;
            ExportInformation = new ReferenceExportInformation(path);
        }

        public IReferrable Target { get; }

        public ORTargetAccessErrorKind AccessError { get; }

        /// <summary>Why the target cannot be reached; null when it can.</summary>
        public string MessageText { get; }

        public ReferenceExportInformation ExportInformation { get; }

        /// <summary>The target's short name; the written path when there is no target.</summary>
        public string TargetToString()
        {
            return Target != null ? Target.ShortName.Value : ExportInformation.Path ?? string.Empty;
        }

        /// <summary>The state of a reference that holds <paramref name="value"/> (no value: unset; no referrable: invalid type; a deleted one: broken).</summary>
        internal static ObjectReferenceState Of(object value)
        {
            if (value == null)
            {
                return new ObjectReferenceState(null, ORTargetAccessErrorKind.ReferenceIsUnset, null, string.Empty);
            }

            if (!(value is IReferrable target))
            {
                return new ObjectReferenceState(null, ORTargetAccessErrorKind.InvalidType, "The target has no short name.", string.Empty);
            }

            ElementNameHelper.GetMessageInfos(target, out string name, out string location);
            string path = location.TrimEnd('/') + "/" + name;
            return ElementFactory.IsDeleted(target) ? new ObjectReferenceState(null, ORTargetAccessErrorKind.BrokenReference, "The referenced element was deleted.", path)
                : new ObjectReferenceState(target, ORTargetAccessErrorKind.NoError, null, path);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    /// <summary>A reference of an element to another element.</summary>
    public partial interface IARReferenceDescriptor<T> : IARPropertyDescriptor<T>
    {
        ObjectReferenceState AUTOSARReference { get; }

        /// <summary>Sets the target; the answer of the model.</summary>
        new ElementCheckResult Set(T value);

        /// <summary>Sets the target; the two contexts are the host's (the stand-in has none).</summary>
        ElementCheckResult Set(T value, object firstContext, object secondContext);
    }

    internal partial class PropertyDescriptor<T> : IARReferenceDescriptor<T>
    {
        ObjectReferenceState IARReferenceDescriptor<T>.AUTOSARReference => ObjectReferenceState.Of(value);

        ElementCheckResult IARReferenceDescriptor<T>.Set(T newValue)
        {
            return TrySet(newValue);
        }

        ElementCheckResult IARReferenceDescriptor<T>.Set(T newValue, object firstContext, object secondContext)
        {
            return TrySet(newValue);
        }
    }
}
