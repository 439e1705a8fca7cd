// Stand-in for the host application's domain model (data definition properties: how many values each allows, the
// invalid value, and what an application primitive data type keeps in them): not part of this project.
using System.Collections;
using System.Reflection;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary
{
    public partial struct Multiplicity
    {
        internal Multiplicity(int max)
        {
            Max = max;
        }

        /// <summary>How many values the data definition properties hold of X (or XRef): one of a single value, any of a list, none if they have no X.</summary>
        internal static Multiplicity Of(string property)
        {
            PropertyInfo found = typeof(ISwDataDefPropsContent).GetProperty(property) ?? typeof(ISwDataDefPropsContent).GetProperty(property + "Ref");
            return new Multiplicity(found == null ? 0 : typeof(IEnumerable).IsAssignableFrom(found.PropertyType) ? int.MaxValue : 1);
        }
    }

    public static partial class HasSwDataDefPropsExtension
    {
        extension(IHasSwDataDefProps owner)
        {
            public Multiplicity AdditionalNativeTypeQualifierMultiplicity => Multiplicity.Of("AdditionalNativeTypeQualifier");
            public Multiplicity DisplayFormatMultiplicity => Multiplicity.Of("DisplayFormat");
            public Multiplicity InvalidValueMultiplicity => Multiplicity.Of("InvalidValue");
            public Multiplicity SwAlignmentMultiplicity => Multiplicity.Of("SwAlignment");
            public Multiplicity SwCalibrationAccessMultiplicity => Multiplicity.Of("SwCalibrationAccess");
            public Multiplicity SwImplPolicyMultiplicity => Multiplicity.Of("SwImplPolicy");
            public Multiplicity SwIntendedResolutionMultiplicity => Multiplicity.Of("SwIntendedResolution");
            public Multiplicity SwInterpolationMethodMultiplicity => Multiplicity.Of("SwInterpolationMethod");
            public Multiplicity SwIsVirtualMultiplicity => Multiplicity.Of("SwIsVirtual");
            public Multiplicity SwRefreshTimingMultiplicity => Multiplicity.Of("SwRefreshTiming");
            public Multiplicity SwTextPropsMultiplicity => Multiplicity.Of("SwTextProps");
            public Multiplicity SwValueBlockSizeMultiplicity => Multiplicity.Of("SwValueBlockSize");
            public Multiplicity BaseTypeMultiplicity => Multiplicity.Of("BaseType");
            public Multiplicity CompuMethodMultiplicity => Multiplicity.Of("CompuMethod");
            public Multiplicity DataConstrMultiplicity => Multiplicity.Of("DataConstr");
            public Multiplicity ImplementationDataTypeMultiplicity => Multiplicity.Of("ImplementationDataType");
            public Multiplicity SwAddrMethodMultiplicity => Multiplicity.Of("SwAddrMethod");
            public Multiplicity SwBitRepresentationMultiplicity => Multiplicity.Of("SwBitRepresentation");
            public Multiplicity SwCalprmAxisSetMultiplicity => Multiplicity.Of("SwCalprmAxisSet");
            public Multiplicity SwDataDependencyMultiplicity => Multiplicity.Of("SwDataDependency");
            public Multiplicity SwHostVariableMultiplicity => Multiplicity.Of("SwHostVariable");
            public Multiplicity SwPointerTargetPropsMultiplicity => Multiplicity.Of("SwPointerTargetProps");
            public Multiplicity SwRecordLayoutMultiplicity => Multiplicity.Of("SwRecordLayout");
            public Multiplicity UnitMultiplicity => Multiplicity.Of("Unit");
            public Multiplicity ValueAxisDataTypeMultiplicity => Multiplicity.Of("ValueAxisDataType");

            /// <summary>The invalid value, kept in the data definition properties; null when there is none.</summary>
            public IValueSpecification InvalidValue => owner.GetSwDataDefProps()?.InvalidValue.Value;
        }

        /// <summary>Sets the invalid value (in the data definition properties, made when needed) from a text.</summary>
        public static ElementCheckResult TrySetInvalidValue(this IHasSwDataDefProps owner, string value)
        {
            return owner.CreateOrGetSwDataDefProps().TrySetInvalidValue(value);
        }

        /// <summary>
        /// Sets the invalid value from a text: into the number or text there is, else into a new number (or a new text
        /// where the text is no number); an empty text with no value there sets nothing.
        /// </summary>
        public static ElementCheckResult TrySetInvalidValue(this ISwDataDefPropsContent content, string value)
        {
            if (content.InvalidValue.Value == null && !string.IsNullOrWhiteSpace(value))
            {
                bool number = double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _);
                content.InvalidValue.Set(number ? ElementFactory.CreateOwned<INumericalValueSpecification>(content) : (IValueSpecification)ElementFactory.CreateOwned<ITextValueSpecification>(content));
            }

            return content.InvalidValue.Value == null ? ElementCheckResult.Empty
                : new SoftwareSystemHelper.ConstantValueHelper(content.InvalidValue).TrySetReadableScalar(value);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;

    /// <summary>What an application primitive data type keeps in its data definition properties.</summary>
    public static partial class ApplicationPrimitiveDataTypeExtension
    {
        extension(IApplicationPrimitiveDataType dataType)
        {
            public ISwRecordLayout RecordLayout
            {
                get => dataType.GetSwDataDefProps()?.SwRecordLayoutRef.Value;
                set => (value == null ? dataType.GetSwDataDefProps() : dataType.CreateOrGetSwDataDefProps())?.SwRecordLayoutRef.Set(value);
            }

            public IApplicationPrimitiveDataType ValueAxisDataType
            {
                get => dataType.GetSwDataDefProps()?.ValueAxisDataTypeRef.Value;
                set => (value == null ? dataType.GetSwDataDefProps() : dataType.CreateOrGetSwDataDefProps())?.ValueAxisDataTypeRef.Set(value);
            }

            /// <summary>The maximum text size, kept in the text properties.</summary>
            public IIntegerValueVariationPoint SwMaxTextSize => dataType.GetSwDataDefProps()?.SwTextProps.Value?.SwMaxTextSize;

            /// <summary>The block size, kept as the value block size.</summary>
            public INumericalValueVariationPoint BlockSize => dataType.GetSwDataDefProps()?.SwValueBlockSize.Value;

            /// <summary>The array size semantics, kept in the text properties; UNDEFINED where there are none.</summary>
            public ArraySizeSemanticsEnum ArraySizeSemantics => dataType.GetSwDataDefProps()?.SwTextProps.Value?.ArraySizeSemantics.Value ?? ArraySizeSemanticsEnum.UNDEFINED;

            public ElementCheckResult TrySetSwMaxTextSize(string value) => dataType.CreateOrGetSwDataDefProps().TrySetSwMaxTextSize(value);

            public ElementCheckResult TrySetBlockSize(string value) => dataType.CreateOrGetSwDataDefProps().SwValueBlockSizeProxy.TrySetReadableContent(value);

            /// <summary>Sets the array size semantics in the text properties (made when needed).</summary>
            public ElementCheckResult TrySetArraySizeSemantics(ArraySizeSemanticsEnum value)
            {
                ISwDataDefPropsContent content = dataType.CreateOrGetSwDataDefProps();
                return (content.SwTextProps.Value ?? content.SwTextProps.SetNew()).ArraySizeSemantics.TrySet(value);
            }
        }
    }
}
