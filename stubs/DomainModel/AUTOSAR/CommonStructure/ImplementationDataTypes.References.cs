// Stand-in for the host application's domain model (the type reference and pointer target of implementation data types
// and their elements, kept in their data definition properties): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.SwDataDefPropsContentSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    public static partial class ImplementationDataTypeReferenceExtension
    {
        public static IAbstractImplementationDataType GetAbstractTypeReference(this IImplementationDataType type)
        {
            return type.GetSwDataDefProps()?.ImplementationDataTypeRef.Value;
        }

        public static IImplementationDataType GetTypeReference(this IImplementationDataTypeElement element)
        {
            return element.GetSwDataDefProps()?.ImplementationDataTypeRef.Value as IImplementationDataType;
        }

        public static ISwPointerTargetProps GetSwDataPointerDefProps(this IImplementationDataTypeElement element)
        {
            return element.GetSwDataDefProps()?.SwPointerTargetProps.Value;
        }

        public static ElementCheckResult TrySetTypeReference(this IImplementationDataType type, IImplementationDataType typeReference)
        {
            return type.CreateOrGetSwDataDefProps().ImplementationDataTypeRef.TrySet(typeReference);
        }

        public static ElementCheckResult TrySetTypeReference(this IImplementationDataTypeElement element, IImplementationDataType typeReference)
        {
            return element.CreateOrGetSwDataDefProps().ImplementationDataTypeRef.TrySet(typeReference);
        }
    }
}
