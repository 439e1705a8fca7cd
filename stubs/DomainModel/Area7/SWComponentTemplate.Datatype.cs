// Stand-in for the host application's domain model (AUTOSAR data types and data prototypes): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    public partial interface IAutosarDataType : IIdentifiable, AutosarDataPrototypeSubtypes.ITypeTref, ApplicationCompositeElementDataPrototypeSubtypes.ITypeTref
    {
    }

    public partial interface IApplicationDataType : IAutosarDataType
    {
        /// <summary>Adds to <paramref name="maps"/> the data type maps that map this type.</summary>
        void GatherUsedInDataTypeMaps(List<IDataTypeMap> maps);
    }

    public partial interface IApplicationPrimitiveDataType : IApplicationDataType
    {
    }

    public partial interface IDataTypeMappingSet : IIdentifiable
    {
        ICreateableListDescriptor<IDataTypeMap> DataTypeMaps { get; }
        ICreateableListDescriptor<IModeRequestTypeMap> ModeRequestTypeMaps { get; }

        /// <summary>Maps the application data types of <paramref name="elementsToAutoAssign"/> to the given implementation data types, making new ones where none fits.</summary>
        AutoAssignmentReport AutoAssignAndCreateIdts(IEnumerable<IImplementationDataType> implementationDataTypes, bool assignToSameName, bool assignToUnique, IEnumerable<IDataTypeMap> elementsToAutoAssign);
    }

    public partial interface IDataPrototype : IIdentifiable
    {
    }

    public partial interface IAutosarDataPrototype : IDataPrototype
    {
        IARPropertyDescriptor<AutosarDataPrototypeSubtypes.ITypeTref> TypeTref { get; }
    }

    public partial interface IParameterDataPrototype : IAutosarDataPrototype
    {
    }

    public partial interface IVariableDataPrototype : IAutosarDataPrototype
    {
    }

    public partial interface IDataTypeMap : IARObject
    {
        IARPropertyDescriptor<DataTypeMapSubtypes.IApplicationDataTypeRef> ApplicationDataTypeRef { get; }
        IARPropertyDescriptor<DataTypeMapSubtypes.IImplementationDataTypeRef> ImplementationDataTypeRef { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes
{
    /// <summary>What the type reference of a data prototype may point to.</summary>
    public partial interface ITypeTref : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.ApplicationCompositeElementDataPrototypeSubtypes
{
    /// <summary>What the type reference of an application record or array element may point to.</summary>
    public partial interface ITypeTref : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.DataTypeMapSubtypes
{
    /// <summary>What the application data type reference of a data type map may point to.</summary>
    public partial interface IApplicationDataTypeRef : IIdentifiable
    {
    }

    /// <summary>What the implementation data type reference of a data type map may point to.</summary>
    public partial interface IImplementationDataTypeRef : IIdentifiable
    {
    }
}
