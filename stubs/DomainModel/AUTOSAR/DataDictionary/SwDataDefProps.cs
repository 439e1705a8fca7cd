// Stand-in for the host application's domain model (AUTOSAR data dictionary: address methods, data definition
// properties): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.SwDataDefPropsContentSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.FormulaLanguage;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary
{
    public enum MemoryAllocationKeywordPolicyTypeEnum { ADDR_METHOD_SHORT_NAME, ADDR_METHOD_SHORT_NAME_AND_ALIGNMENT }

    public enum MemorySectionTypeEnum { CALIBRATION_VARIABLES, CALPRM, CODE, CONFIG_DATA, CONST, EXCLUDE_FROM_FLASH, VAR }

    public enum SwCalibrationAccessEnum { undefined, NOT_ACCESSIBLE, READ_ONLY, READ_WRITE }

    /// <summary>An address method: where the data of an element is placed in memory.</summary>
    public partial interface ISwAddrMethod : IPackageableElement
    {
        IARPropertyDescriptor<MemoryAllocationKeywordPolicyTypeEnum> MemoryAllocationKeywordPolicy { get; }
        IARPropertyDescriptor<string> SectionInitializationPolicy { get; }
        IARPropertyDescriptor<MemorySectionTypeEnum> SectionType { get; }
        IARListDescriptor<string> Options { get; }
    }

    /// <summary>The options of an address method as one text.</summary>
    public static partial class SwAddrMethodExtension
    {
        /// <summary>The options, separated by a blank.</summary>
        public static string ReadableOptions(ISwAddrMethod swAddrMethod)
        {
            return string.Join(" ", swAddrMethod.Options);
        }

        /// <summary>Sets the options from a text of blank-separated options.</summary>
        public static ElementCheckResult TrySetOptions(ISwAddrMethod swAddrMethod, string options)
        {
            swAddrMethod.Options.Clear();
            foreach (string option in (options ?? string.Empty).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                swAddrMethod.Options.Add(option);
            }

            return ElementCheckResult.Empty;
        }
    }

    /// <summary>How many values an element allows for one of its data definition properties.</summary>
    public partial struct Multiplicity
    {
        public int Max { get; }
    }

    /// <summary>An element with data definition properties, and how many of each it allows.</summary>
    public partial interface IHasSwDataDefProps : IARObject
    {
        ISwDataDefPropsContent GetSwDataDefProps();
        ISwDataDefPropsContent CreateOrGetSwDataDefProps();
    }

    /// <summary>The data definition properties of an element.</summary>
    public partial interface ISwDataDefPropsContent : IARObject
    {
        IARPropertyDescriptor<string> AdditionalNativeTypeQualifier { get; }
        IARPropertyDescriptor<string> DisplayFormat { get; }
        ICreateablePropertyDescriptor<IValueSpecification> InvalidValue { get; }
        IARPropertyDescriptor<uint?> SwAlignment { get; }
        IARPropertyDescriptor<SwCalibrationAccessEnum> SwCalibrationAccess { get; }
        IARPropertyDescriptor<SwImplPolicyEnum> SwImplPolicy { get; }
        IARPropertyDescriptor<double?> SwIntendedResolution { get; }
        IARPropertyDescriptor<string> SwInterpolationMethod { get; }
        IARPropertyDescriptor<bool?> SwIsVirtual { get; }
        ICreateablePropertyDescriptor<IMultidimensionalTime> SwRefreshTiming { get; }
        ICreateablePropertyDescriptor<ISwTextProps> SwTextProps { get; }
        ICreateablePropertyDescriptor<INumericalValueVariationPoint> SwValueBlockSize { get; }
        IFormulaExpressionProxy SwValueBlockSizeProxy { get; }
        IARPropertyDescriptor<ISwBaseType> BaseTypeRef { get; }
        IARPropertyDescriptor<ICompuMethod> CompuMethodRef { get; }
        IARPropertyDescriptor<IDataConstr> DataConstrRef { get; }
        IARPropertyDescriptor<IAbstractImplementationDataType> ImplementationDataTypeRef { get; }
        IARPropertyDescriptor<ISwAddrMethod> SwAddrMethodRef { get; }
        ICreateablePropertyDescriptor<ISwBitRepresentation> SwBitRepresentation { get; }
        ICreateablePropertyDescriptor<ISwCalprmAxisSet> SwCalprmAxisSet { get; }
        ICreateablePropertyDescriptor<ISwDataDependency> SwDataDependency { get; }
        ICreateablePropertyDescriptor<ISwHostVariable> SwHostVariable { get; }
        ICreateablePropertyDescriptor<ISwPointerTargetProps> SwPointerTargetProps { get; }
        IARPropertyDescriptor<ISwRecordLayout> SwRecordLayoutRef { get; }
        IARPropertyDescriptor<IUnit> UnitRef { get; }
        IARPropertyDescriptor<IApplicationPrimitiveDataType> ValueAxisDataTypeRef { get; }

        ElementCheckResult TrySetAdditionalNativeTypeQualifier(string value);
        ElementCheckResult TrySetDisplayFormat(string value);
        ElementCheckResult TrySetSwAlignment(uint? value);
        ElementCheckResult TrySetSwCalibrationAccess(SwCalibrationAccessEnum value);
        ElementCheckResult TrySetSwImplPolicy(SwImplPolicyEnum value);
        ElementCheckResult TrySetSwIntendedResolution(double? value);
        ElementCheckResult TrySetSwInterpolationMethod(string value);
        ElementCheckResult TrySetSwIsVirtual(bool? value);
        ElementCheckResult TrySetBaseTypeRef(ISwBaseType value);
        ElementCheckResult TrySetCompuMethodRef(ICompuMethod value);
        ElementCheckResult TrySetDataConstrRef(IDataConstr value);
        ElementCheckResult TrySetSwAddrMethodRef(ISwAddrMethod value);
        ElementCheckResult TrySetSwRecordLayoutRef(ISwRecordLayout value);
        ElementCheckResult TrySetUnitRef(IUnit value);
        ElementCheckResult TrySetValueAxisDataTypeRef(IApplicationPrimitiveDataType value);
        ElementCheckResult TrySetNewSwBitRepresentation();
        ElementCheckResult TrySetNewSwCalprmAxisSet();
        ElementCheckResult TrySetNewSwDataDependency();
        ElementCheckResult TrySetNewSwHostVariable();
        ElementCheckResult TrySetNewSwPointerTargetProps();

        ElementCheckResult CheckSwAlignment();
        ElementCheckResult CheckCseCodeFactor();
        ElementCheckResult CheckArraySizeSemantics();
        ElementCheckResult CheckBaseTypeRef();
        ElementCheckResult CheckSwBitRepresentation();
        ElementCheckResult CheckSwCalprmAxisSet();
        ElementCheckResult CheckSwDataDependency();
        ElementCheckResult CheckSwHostVariable();
        ElementCheckResult CheckSwPointerTargetProps();
    }

    /// <summary>The text properties of data definition properties.</summary>
    public partial interface ISwTextProps : IARObject
    {
        /// <summary>The maximum text size, made from the text its proxy is given.</summary>
        IIntegerValueVariationPoint SwMaxTextSize { get; }
        IFormulaExpressionProxy SwMaxTextSizeProxy { get; }
        IARPropertyDescriptor<ArraySizeSemanticsEnum> ArraySizeSemantics { get; }
    }

    /// <summary>A record layout.</summary>
    public partial interface ISwRecordLayout : IPackageableElement
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.SwDataDefPropsContentSubtypes
{
    public partial interface ISwBitRepresentation : IARObject
    {
    }

    public partial interface ISwCalprmAxisSet : IARObject
    {
    }

    public partial interface ISwDataDependency : IARObject
    {
    }

    public partial interface ISwHostVariable : IARObject
    {
    }

    public partial interface ISwPointerTargetProps : IARObject
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.FormulaLanguage
{
    /// <summary>A value that may be written as a formula, edited as text.</summary>
    public partial interface IFormulaExpressionProxy
    {
        string ReadableContent { get; }
        ElementCheckResult TrySetReadableContent(string value);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants
{
    /// <summary>A value specification.</summary>
    public partial interface IValueSpecification : IARObject
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    public partial interface IAbstractImplementationDataType : IAutosarDataType
    {
    }

    public partial interface IImplementationDataType : IAbstractImplementationDataType
    {
    }

    public enum ArraySizeSemanticsEnum { UNDEFINED, FIXED_SIZE, VARIABLESIZE }
}

