// Stand-in for the host application's domain model (AUTOSAR service needs: NV block needs): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds
{
    public enum NvBlockNeedsReliabilityEnum { ErrorCorrection, ErrorDetection, NoProtection }

    public enum NvBlockNeedsWritingPriorityEnum { High, Low, Medium }

    public enum RamBlockStatusControlEnum { Api, NvRamManager }

    /// <summary>What an NV block needs of the NV RAM manager.</summary>
    public partial interface INvBlockNeeds : IIdentifiable
    {
        IARPropertyDescriptor<bool?> CalcRamBlockCrc { get; }
        IARPropertyDescriptor<bool?> CheckStaticBlockId { get; }
        IARPropertyDescriptor<double?> CyclicWritingPeriod { get; }
        IARPropertyDescriptor<uint?> NDataSets { get; }
        IARPropertyDescriptor<uint?> NRomBlocks { get; }
        IARPropertyDescriptor<RamBlockStatusControlEnum> RamBlockStatusControl { get; }
        IARPropertyDescriptor<bool?> Readonly_ { get; }
        IARPropertyDescriptor<NvBlockNeedsReliabilityEnum> Reliability { get; }
        IARPropertyDescriptor<bool?> ResistantToChangedSw { get; }
        IARPropertyDescriptor<bool?> RestoreAtStart { get; }
        IARPropertyDescriptor<bool?> SelectBlockForFirstInitAll { get; }
        IARPropertyDescriptor<bool?> StoreAtShutdown { get; }
        IARPropertyDescriptor<bool?> StoreCyclic { get; }
        IARPropertyDescriptor<bool?> StoreEmergency { get; }
        IARPropertyDescriptor<bool?> StoreImmediate { get; }
        IARPropertyDescriptor<bool?> StoreOnChange { get; }
        IARPropertyDescriptor<bool?> UseAutoValidationAtShutDown { get; }
        IARPropertyDescriptor<bool?> UseCrcCompMechanism { get; }
        IARPropertyDescriptor<bool?> WriteOnlyOnce { get; }
        IARPropertyDescriptor<bool?> WriteVerification { get; }
        IARPropertyDescriptor<uint?> WritingFrequency { get; }
        IARPropertyDescriptor<NvBlockNeedsWritingPriorityEnum> WritingPriority { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    public partial interface IPropertyDescriptor<T>
    {
        /// <summary>The description of the property (the dialogs show it as a tool tip).</summary>
        string Description { get; }
    }

    internal partial class PropertyDescriptor<T>
    {
        public string Description { get; set; }
    }
}
