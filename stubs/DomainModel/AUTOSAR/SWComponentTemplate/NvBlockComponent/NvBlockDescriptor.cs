// Stand-in for the host application's domain model (AUTOSAR NV block components): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent
{
    public partial interface INvBlockDescriptor : IIdentifiable
    {
        ICreateableListDescriptor<INvBlockDataMapping> NvBlockDataMappings { get; }
        ICreateablePropertyDescriptor<IVariableDataPrototype> RamBlock { get; }
    }

    /// <summary>Maps NV data of the component's ports (read, written or both) to an element of the RAM block.</summary>
    public partial interface INvBlockDataMapping : IARObject
    {
        ICreateablePropertyDescriptor<IAutosarVariableRef> ReadNvData { get; }
        ICreateablePropertyDescriptor<IAutosarVariableRef> WrittenNvData { get; }
        ICreateablePropertyDescriptor<IAutosarVariableRef> WrittenReadNvData { get; }
        ICreateablePropertyDescriptor<IAutosarVariableRef> NvRamBlockElement { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    public partial interface IArVariableInImplementationDataInstanceRef
    {
        IARPropertyDescriptor<IPortPrototype> PortPrototypeRef { get; }
        IARPropertyDescriptor<IVariableDataPrototype> RootVariableDataPrototypeRef { get; }
        IARPropertyDescriptor<IImplementationDataTypeElement> TargetDataPrototypeRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariableInAtomicSWCTypeInstanceRefSubtypes
{
    public partial interface ITargetDataPrototypeRef : IDataPrototype
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    public partial interface IImplementationDataTypeElement : IIdentifiable
    {
    }
}
