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
        string TargetToString { get; }
        ExportInformation ExportInformation { get; }
    }

    public partial interface IPropertyDescriptor<T>
    {
        IAUTOSARReference AUTOSARReference { get; }
        bool CheckClear();
        void Set(T value, uint? index, string path);
        ElementCheckResult TrySet(T value, uint? index, string path);
    }

    public partial interface IARListDescriptor<T>
    {
        bool CheckClear();
    }

    /// <summary>The reference of an in-memory value: it reaches its value, or is unset.</summary>
    public class ValueReference : IAUTOSARReference
    {
        private readonly object value;

        public ValueReference(object value)
        {
            this.value = value;
        }

        public ORTargetAccessErrorKind AccessError => value == null ? ORTargetAccessErrorKind.ReferenceIsUnset : ORTargetAccessErrorKind.NoError;
        public string MessageText => string.Empty;
        public IReferrable Target => value as IReferrable;
        public string TargetToString => Target?.ShortName.Value ?? string.Empty;
        public ExportInformation ExportInformation => new ExportInformation { Path = string.Empty };
    }

    public partial class PropertyDescriptor<T>
    {
        public IAUTOSARReference AUTOSARReference => new ValueReference(Value);

        public bool CheckClear() => true;

        public void Set(T newValue, uint? index, string path) => Set(newValue);

        public ElementCheckResult TrySet(T newValue, uint? index, string path) => TrySet(newValue);
    }

    public partial class ListDescriptor<T>
    {
        public bool CheckClear() => true;
    }
}
