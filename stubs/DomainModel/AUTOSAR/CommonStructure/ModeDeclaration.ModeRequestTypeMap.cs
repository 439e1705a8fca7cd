// Stand-in for the host application's domain model (AUTOSAR common structure: implementation data types, modes):
// not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    public partial interface IImplementationDataType : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration
{
    public partial interface IModeDeclarationGroup : IIdentifiable
    {
    }

    public partial interface IModeRequestTypeMap : IARObject
    {
        IARPropertyDescriptor<IModeDeclarationGroup> ModeGroupRef { get; }
        IARPropertyDescriptor<ModeRequestTypeMapSubtypes.IImplementationDataTypeRef> ImplementationDataTypeRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration.ModeRequestTypeMapSubtypes
{
    /// <summary>What the implementation data type reference of a mode request type map may point to.</summary>
    public partial interface IImplementationDataTypeRef : IIdentifiable
    {
    }
}
