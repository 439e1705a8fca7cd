// Stand-in for the host application's domain model (AUTOSAR AsamHdo): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes
{
    public enum ByteOrderEnum { MOST_SIGNIFICANT_BYTE_FIRST, MOST_SIGNIFICANT_BYTE_LAST, OPAQUE }

    public partial interface ISwBaseType : IIdentifiable
    {
        IARPropertyDescriptor<string> BaseTypeEncoding { get; }
        IARPropertyDescriptor<ByteOrderEnum> ByteOrder { get; }
        IARPropertyDescriptor<uint?> BaseTypeSize { get; }
        IARPropertyDescriptor<uint?> MemAlignment { get; }
        IARPropertyDescriptor<string> NativeDeclaration { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public static partial class ValidCategoriesExtension
    {
        /// <summary>The categories AUTOSAR defines for a base type: of a fixed length, or void.</summary>
        public static string[] GetValidCategories(this AsamHdo.BaseTypes.ISwBaseType baseType)
        {
            return new[] { "FIXED_LENGTH", "VOID" };
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units
{
    public partial interface IPhysicalDimension : IIdentifiable
    {
        IARPropertyDescriptor<double?> LengthExp { get; }
        IARPropertyDescriptor<double?> MassExp { get; }
        IARPropertyDescriptor<double?> TimeExp { get; }
        IARPropertyDescriptor<double?> CurrentExp { get; }
        IARPropertyDescriptor<double?> TemperatureExp { get; }
        IARPropertyDescriptor<double?> MolarAmountExp { get; }
        IARPropertyDescriptor<double?> LuminousIntensityExp { get; }
    }

    public partial interface ISingleLanguageUnitNames : IARObject
    {
        /// <summary>The texts of the name.</summary>
        IARListDescriptor<string> MixedContent { get; }
    }

    public partial interface IUnit : IIdentifiable
    {
        IARPropertyDescriptor<IPhysicalDimension> PhysicalDimensionRef { get; }
        IARPropertyDescriptor<double?> FactorSiToUnit { get; }
        IARPropertyDescriptor<double?> OffsetSiToUnit { get; }
        ICreateablePropertyDescriptor<ISingleLanguageUnitNames> DisplayName { get; }
    }
}
