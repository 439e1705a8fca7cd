// Stand-in for the host application's domain model (AUTOSAR data types and data prototypes): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    public partial interface IAutosarDataType : IIdentifiable, AutosarDataPrototypeSubtypes.ITypeTref, ApplicationCompositeElementDataPrototypeSubtypes.ITypeTref
    {
    }

    public partial interface IApplicationDataType : IAutosarDataType, IHasSwDataDefProps
    {
    }

    public partial interface IApplicationPrimitiveDataType : IApplicationDataType
    {
        ICompuMethod CompuMethod { get; }
        IUnit Unit { get; }
        IDataConstr DataConstr { get; }
        IApplicationPrimitiveDataType SharedXInputAxis { get; set; }
        IApplicationPrimitiveDataType SharedYInputAxis { get; set; }
        IApplicationPrimitiveDataType InputVariableType { get; set; }
        int? NumberOfBasePoints { get; set; }

        ElementCheckResult TrySetCompuMethod(ICompuMethod compuMethod);
        ElementCheckResult TrySetUnit(IUnit unit);
        ElementCheckResult CheckCanEditSharedXInputAxis();
        ElementCheckResult CheckCanEditSharedYInputAxis();
        ElementCheckResult CheckCanEditNumberOfBasePoints();
    }

    public partial interface IApplicationCompositeDataType : IApplicationDataType
    {
    }

    public partial interface IApplicationArrayDataType : IApplicationCompositeDataType
    {
        /// <summary>The type of the array's element (of its element prototype).</summary>
        IApplicationDataType ElementTypeTRef { get; }

        ICreateablePropertyDescriptor<IApplicationArrayElement> Element { get; }
        ArraySizeSemanticsEnum ArraySizeSemantics { get; }
        ArraySizeHandlingEnum ArraySizeHandling { get; }
        IARPropertyDescriptor<string> DynamicArraySizeProfile { get; }

        ElementCheckResult TrySetElementTypeTRef(IApplicationDataType type);
        ElementCheckResult TrySetArraySizeSemantics(ArraySizeSemanticsEnum value);
        ElementCheckResult TrySetArraySizeHandling(ArraySizeHandlingEnum value);
    }

    public partial interface IApplicationRecordDataType : IApplicationCompositeDataType
    {
        ICreateableListDescriptor<IApplicationRecordElement> Elements { get; }

        void MoveUp(IApplicationRecordElement element);
        void MoveDown(IApplicationRecordElement element);
    }

    public partial interface IApplicationCompositeElementDataPrototype : IDataPrototype, IHasSwDataDefProps
    {
        IARPropertyDescriptor<ApplicationCompositeElementDataPrototypeSubtypes.ITypeTref> TypeTref { get; }

        ElementCheckResult TrySetTypeTref(IApplicationDataType type);
    }

    public partial interface IApplicationArrayElement : IApplicationCompositeElementDataPrototype
    {
    }

    public partial interface IApplicationRecordElement : IApplicationCompositeElementDataPrototype
    {
    }

    public enum ArraySizeHandlingEnum { ALL_INDICES_DIFFERENT_ARRAY_SIZE, ALL_INDICES_SAME_ARRAY_SIZE, INHERITED_FROM_ARRAY_ELEMENT_TYPE_SIZE }

    public partial interface IDataTypeMappingSet : IIdentifiable
    {
        ICreateableListDescriptor<IDataTypeMap> DataTypeMaps { get; }
        ICreateableListDescriptor<IModeRequestTypeMap> ModeRequestTypeMaps { get; }
    }

    public partial interface IDataPrototype : IIdentifiable
    {
    }

    public partial interface IAutosarDataPrototype : IDataPrototype, IHasSwDataDefProps
    {
        IARPropertyDescriptor<AutosarDataPrototypeSubtypes.ITypeTref> TypeTref { get; }

        /// <summary>Whether the prototype belongs to the classic platform.</summary>
        bool IsClassic();
    }

    public partial interface IParameterDataPrototype : IAutosarDataPrototype, PortInterface.DataPrototypeMappingSubtypes.IFirstDataPrototypeRef,
        PortInterface.DataPrototypeMappingSubtypes.ISecondDataPrototypeRef
    {
        IARPropertyDescriptor<IValueSpecification> InitValue { get; }
    }

    public partial interface IVariableDataPrototype : IAutosarDataPrototype, PortInterface.DataPrototypeMappingSubtypes.IFirstDataPrototypeRef,
        PortInterface.DataPrototypeMappingSubtypes.ISecondDataPrototypeRef
    {
        IARPropertyDescriptor<IValueSpecification> InitValue { get; }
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
