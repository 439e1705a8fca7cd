// Stand-in for the host application's conversions of computation methods (each direction as the method's category
// edits it): not part of this project.
using System.Collections.Generic;
using System.Globalization;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod
{
    public partial interface ICompu
    {
        /// <summary>The scales of a table, text table or bitfield conversion (or of the text part of a combined one).</summary>
        ICreateableListDescriptor<ICompuScale> CompuScales { get; }

        /// <summary>The scale of a linear or rational conversion (or of the linear or rational part of a combined one).</summary>
        ICreateablePropertyDescriptor<ICompuScale> RationalScale { get; }

        ICreateablePropertyDescriptor<ICompuConst> CompuDefaultValue { get; }
    }

    public partial interface ICompuScale
    {
        /// <summary>The coefficients of the scale's rational function, lowest power first.</summary>
        IARListDescriptor<double> Numerator { get; }

        IARListDescriptor<double> Denominator { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CompuMethods
{
    public static partial class CompuMethodConversionExtension
    {
        extension(ICompuMethod method)
        {
            /// <summary>The internal-to-physical conversion as the method's category edits it; null for IDENTICAL, which converts nothing.</summary>
            public IConversion CompuInternalToPhysProxy => Conversion.For(method, method.CompuInternalToPhys);

            /// <summary>The physical-to-internal conversion as the method's category edits it; null for IDENTICAL.</summary>
            public IConversion CompuPhysToInternalProxy => Conversion.For(method, method.CompuPhysToInternal);
        }
    }

    /// <summary>One direction of a computation method: its conversion (ICompu) in the method's descriptor, empty until made.</summary>
    internal class Conversion : IConversion
    {
        protected static readonly ElementCheckResult NoStructure = ElementCheckResult.Fail("The conversion has no structure yet.");

        private readonly ConversionKind kind;

        protected Conversion(ICreateablePropertyDescriptor<ICompu> descriptor, ConversionKind kind)
        {
            Descriptor = descriptor;
            this.kind = kind;
        }

        protected ICreateablePropertyDescriptor<ICompu> Descriptor { get; }

        protected ICompu Compu => Descriptor.Value;

        /// <summary>The categories of a computation method: IDENTICAL, and each one a conversion is made for below.</summary>
        internal static readonly string[] Categories =
        {
            "IDENTICAL", "LINEAR", "SCALE_LINEAR", "RAT_FUNC", "TEXTTABLE", "TAB_NOINTP", "BITFIELD_TEXTTABLE", "SCALE_LINEAR_AND_TEXTTABLE",
            "SCALE_RATIONAL_AND_TEXTTABLE"
        };

        public static IConversion For(ICompuMethod method, ICreateablePropertyDescriptor<ICompu> descriptor)
        {
            switch (method.Category.Value)
            {
                case "LINEAR":
                    return new LinearConversion(descriptor, ConversionKind.FromLinear);
                case "SCALE_LINEAR":
                    return new LinearConversion(descriptor, ConversionKind.ExtendedLinear);
                case "RAT_FUNC":
                    return new RationalConversion(descriptor);
                case "TEXTTABLE":
                    return new ScalesConversion(descriptor, ConversionKind.FromTables);
                case "TAB_NOINTP":
                    return new ScalesConversion(descriptor, ConversionKind.TableNoInterpretation);
                case "BITFIELD_TEXTTABLE":
                    return new ScalesConversion(descriptor, ConversionKind.BitfieldTexttable);
                case "SCALE_LINEAR_AND_TEXTTABLE":
                    return new LinearAndTexttableConversion(descriptor);
                case "SCALE_RATIONAL_AND_TEXTTABLE":
                    return new RationalAndTexttableConversion(descriptor);
                default:
                    return null;
            }
        }

        public ConversionKind Kind()
        {
            return kind;
        }

        public bool IsEmpty()
        {
            return Compu == null;
        }

        /// <summary>Whether the kind has a function scale (all but the tables).</summary>
        private bool HasFunction => kind != ConversionKind.FromTables && kind != ConversionKind.TableNoInterpretation && kind != ConversionKind.BitfieldTexttable;

        /// <summary>
        /// Whether the conversion holds what its category needs: a kind with a function needs its function scale, a linear one
        /// a function of at most offset and factor over one denominator. An empty conversion is no failed one.
        /// </summary>
        public ElementCheckResult CheckStructure()
        {
            ICompuScale function = Compu?.RationalScale.Value;
            bool linear = kind == ConversionKind.FromLinear || kind == ConversionKind.ExtendedLinear || kind == ConversionKind.LinearAndTexttable;
            return Compu == null || !HasFunction ? ElementCheckResult.Empty
                : function == null ? ElementCheckResult.Fail("The conversion has no function scale, which its category needs.")
                : linear && (function.Numerator.Count > 2 || function.Denominator.Count > 1) ? ElementCheckResult.Fail("The conversion's function is not linear.")
                : ElementCheckResult.Empty;
        }

        /// <summary>Makes a new conversion: empty scales, and a function scale of the identity (0 + 1x) / 1 where the kind has one.</summary>
        public ElementCheckResult TrySetNew()
        {
            ICompu made = Descriptor.SetNew();
            if (HasFunction)
            {
                ICompuScale scale = made.RationalScale.SetNew();
                scale.Numerator.Add(0);
                scale.Numerator.Add(1);
                scale.Denominator.Add(1);
            }

            return ElementCheckResult.Empty;
        }

        public ElementCheckResult TryClear()
        {
            return Descriptor.TryClear();
        }
    }

    /// <summary>A conversion by the rational function of one scale, within the scale's limits.</summary>
    internal abstract class FunctionConversion : Conversion
    {
        protected FunctionConversion(ICreateablePropertyDescriptor<ICompu> descriptor, ConversionKind kind)
            : base(descriptor, kind)
        {
        }

        protected ICompuScale Scale => Compu?.RationalScale.Value;

        public double? LowerLimit => Number(Scale?.LowerLimit.Value?.ReadableContent());

        public double? UpperLimit => Number(Scale?.UpperLimit.Value?.ReadableContent());

        public ElementCheckResult TrySetLowerLimit(double? value)
        {
            return Scale == null ? NoStructure : Scale.TrySetLowerLimit(Text(value));
        }

        public ElementCheckResult TrySetUpperLimit(double? value)
        {
            return Scale == null ? NoStructure : Scale.TrySetUpperLimit(Text(value));
        }

        protected static double? Coefficient(IList<double> coefficients, int index)
        {
            return coefficients != null && index < coefficients.Count ? coefficients[index] : (double?)null;
        }

        /// <summary>Sets one coefficient (the lower ones become 0 where missing); none drops it and the higher ones.</summary>
        protected static ElementCheckResult TrySetCoefficient(IList<double> coefficients, int index, double? value)
        {
            if (coefficients == null)
            {
                return NoStructure;
            }

            while (value == null && coefficients.Count > index)
            {
                coefficients.RemoveAt(coefficients.Count - 1);
            }

            while (value != null && coefficients.Count <= index)
            {
                coefficients.Add(0);
            }

            if (value != null)
            {
                coefficients[index] = value.Value;
            }

            return ElementCheckResult.Empty;
        }

        protected static double? Number(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : (double?)null;
        }

        protected static string Text(double? value)
        {
            return value?.ToString("R", CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }

    /// <summary>offset + lsb * x: the first two coefficients of the numerator.</summary>
    internal sealed class LinearConversion : FunctionConversion, ILinearConversion
    {
        public LinearConversion(ICreateablePropertyDescriptor<ICompu> descriptor, ConversionKind kind)
            : base(descriptor, kind)
        {
        }

        public double? Offset => Coefficient(Scale?.Numerator, 0);

        public double? Lsb => Coefficient(Scale?.Numerator, 1);

        public ElementCheckResult TrySetOffset(double? value)
        {
            return TrySetCoefficient(Scale?.Numerator, 0, value);
        }

        public ElementCheckResult TrySetLsb(double? value)
        {
            return TrySetCoefficient(Scale?.Numerator, 1, value);
        }
    }

    internal sealed class RationalConversion : FunctionConversion, IRationalConversion
    {
        public RationalConversion(ICreateablePropertyDescriptor<ICompu> descriptor)
            : base(descriptor, ConversionKind.Unknown)
        {
        }

        public string GetReadableNumerator(int index)
        {
            return Text(Coefficient(Scale?.Numerator, index));
        }

        public string GetReadableDenominator(int index)
        {
            return Text(Coefficient(Scale?.Denominator, index));
        }

        public ElementCheckResult TrySetReadableNumerator(string value, int index)
        {
            return TrySetReadable(Scale?.Numerator, value, index);
        }

        public ElementCheckResult TrySetReadableDenominator(string value, int index)
        {
            return TrySetReadable(Scale?.Denominator, value, index);
        }

        private static ElementCheckResult TrySetReadable(IList<double> coefficients, string value, int index)
        {
            double? number = Number(value);
            return number == null && !string.IsNullOrWhiteSpace(value) ? ElementCheckResult.Fail($"'{value}' is not a number.")
                : TrySetCoefficient(coefficients, index, number);
        }
    }

    /// <summary>A conversion by scales: texts (text table), numbers (table) or masked texts (bitfield), and a default value.</summary>
    internal sealed class ScalesConversion : Conversion, ITexttableConversion, ITableConversion, IBitfieldTexttableConversion
    {
        public ScalesConversion(ICreateablePropertyDescriptor<ICompu> descriptor, ConversionKind kind)
            : base(descriptor, kind)
        {
        }

        public IARListDescriptor<ICompuScale> Scales => Compu?.CompuScales;

        public string CompuDefaultTextValue => Compu?.CompuDefaultValue.Value?.Vt.Value ?? string.Empty;

        public string CompuDefaultValue => Compu?.CompuDefaultValue.Value?.V.Value?.ToString("R", CultureInfo.InvariantCulture) ?? string.Empty;

        public ICompuScale AddNewScale()
        {
            return Compu?.CompuScales.AddNew();
        }

        public ICompuScale AddNewTextScale()
        {
            return AddNewScale();
        }

        public void DeleteScale(ICompuScale scale)
        {
            Compu?.CompuScales.Remove(scale);
        }

        public ElementCheckResult TrySetCompuDefaultTextValue(string value)
        {
            return Compu == null ? NoStructure : (Compu.CompuDefaultValue.Value ?? Compu.CompuDefaultValue.SetNew()).Vt.TrySet(value);
        }

        public ElementCheckResult TrySetCompuDefaultValue(string value)
        {
            bool isNumber = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number);
            if (Compu == null || (!isNumber && !string.IsNullOrWhiteSpace(value)))
            {
                return Compu == null ? NoStructure : ElementCheckResult.Fail($"'{value}' is not a number.");
            }

            return (Compu.CompuDefaultValue.Value ?? Compu.CompuDefaultValue.SetNew()).V.TrySet(isNumber ? number : (double?)null);
        }
    }

    /// <summary>A function with a text table: both parts act on the one conversion.</summary>
    internal abstract class CombinedConversion : Conversion
    {
        protected CombinedConversion(ICreateablePropertyDescriptor<ICompu> descriptor, ConversionKind kind)
            : base(descriptor, kind)
        {
        }

        public ITexttableConversion TextPart => new ScalesConversion(Descriptor, ConversionKind.FromTables);
    }

    internal sealed class LinearAndTexttableConversion : CombinedConversion, ILinearAndTexttableConversion
    {
        public LinearAndTexttableConversion(ICreateablePropertyDescriptor<ICompu> descriptor)
            : base(descriptor, ConversionKind.LinearAndTexttable)
        {
        }

        public ILinearConversion LinearPart => new LinearConversion(Descriptor, ConversionKind.FromLinear);
    }

    internal sealed class RationalAndTexttableConversion : CombinedConversion, IRationalAndTexttableConversion
    {
        public RationalAndTexttableConversion(ICreateablePropertyDescriptor<ICompu> descriptor)
            : base(descriptor, ConversionKind.RationalAndTexttable)
        {
        }

        public IRationalConversion RationalPart => new RationalConversion(Descriptor);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public static partial class ValidCategoriesExtension
    {
        /// <summary>The categories the element may take: those of a computation method; none known for other kinds.</summary>
        public static string[] GetValidCategories(this IIdentifiable element)
        {
            return element is ICompuMethod ? (string[])SoftwareSystemHelper.CompuMethods.Conversion.Categories.Clone() : new string[0];
        }
    }
}
