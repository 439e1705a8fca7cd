// Stand-in for the host application's property descriptors: not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    /// <summary>Where a reference was read from, as exported.</summary>
    public class ExportInformation
    {
        public string Path { get; set; }
    }

    /// <summary>The state of a reference: its target, or why it has none.</summary>
    public partial interface IAUTOSARReference
    {
        ORTargetAccessErrorKind AccessError { get; }
        string MessageText { get; }
        IReferrable Target { get; }
        ExportInformation ExportInformation { get; }
    }

    public partial interface IPropertyDescriptor<T>
    {
        IAUTOSARReference AUTOSARReference { get; }
        bool CheckClear();
        ElementCheckResult TrySet(T value, uint? index, string path);
    }

    public partial interface IARListDescriptor<T>
    {
        bool CheckClear();
    }

    /// <summary>The reference of an in-memory value: it reaches its value, is unset, or is broken once its value was deleted.</summary>
    internal class ValueReference : IAUTOSARReference
    {
        private readonly ObjectReferenceState state;

        public ValueReference(object value)
        {
            state = ObjectReferenceState.Of(value);
        }

        public ORTargetAccessErrorKind AccessError => state.AccessError;
        public string MessageText => state.MessageText ?? string.Empty;
        public IReferrable Target => state.Target;
        public ExportInformation ExportInformation => new ExportInformation { Path = state.ExportInformation.Path };
    }

    internal partial class PropertyDescriptor<T>
    {
        public IAUTOSARReference AUTOSARReference => new ValueReference(value);

        public bool CheckClear() => true;

        public ElementCheckResult TrySet(T newValue, uint? index, string path) => TrySet(newValue);
    }

    internal partial class ListDescriptor<T>
    {
        public bool CheckClear() => true;
    }
}
