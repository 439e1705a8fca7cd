// Stand-in for the host application's domain model (AUTOSAR computation methods and their conversions):
// not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.DomainModel.AUTOSAR.Documentation.TextModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod
{
    public partial interface ICompuMethod : IPackageableElement
    {
        IARPropertyDescriptor<IUnit> UnitRef { get; }
        ICreateablePropertyDescriptor<ICompu> CompuInternalToPhys { get; }
        ICreateablePropertyDescriptor<ICompu> CompuPhysToInternal { get; }
    }

    /// <summary>One direction of a computation method.</summary>
    public partial interface ICompu : IARObject
    {
    }

    /// <summary>One scale of a conversion: limits, constant, label, mask, symbol, description.</summary>
    public partial interface ICompuScale : IARObject
    {
        IARPropertyDescriptor<ILimitValueVariationPoint> LowerLimit { get; }
        IARPropertyDescriptor<ILimitValueVariationPoint> UpperLimit { get; }
        ICreateablePropertyDescriptor<IMultiLanguageOverviewParagraph> Desc { get; }
        IARPropertyDescriptor<string> ShortLabel { get; }
        IARPropertyDescriptor<ulong?> Mask { get; }
        ICreateablePropertyDescriptor<ICompuConst> CompuConst { get; }
        IARPropertyDescriptor<string> Symbol { get; }

        ElementCheckResult TrySetLowerLimit(string value);
        ElementCheckResult TrySetUpperLimit(string value);
        ElementCheckResult TrySetShortLabel(string value);
        ElementCheckResult TrySetSymbol(string value);
    }

    /// <summary>The constant of a scale: a text (Vt) or a number (V).</summary>
    public partial interface ICompuConst : IARObject
    {
        IARPropertyDescriptor<string> Vt { get; }
        IARPropertyDescriptor<double?> V { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CompuMethods
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;

    /// <summary>The kind of structure a conversion has.</summary>
    public enum ConversionKind
    {
        Unknown, FromLinear, ExtendedLinear, LinearAndTexttable, RationalAndTexttable, FromTables, TableNoInterpretation,
        BitfieldTexttable
    }

    /// <summary>One direction of a computation method, as the dialog edits it.</summary>
    public partial interface IConversion
    {
        ConversionKind Kind();
        bool IsEmpty();
        ElementCheckResult CheckStructure();
        ElementCheckResult TrySetNew();
        ElementCheckResult TryClear();
    }

    public partial interface ILinearConversion : IConversion
    {
        double? Offset { get; }
        double? Lsb { get; }
        double? LowerLimit { get; }
        double? UpperLimit { get; }
        ElementCheckResult TrySetOffset(double? value);
        ElementCheckResult TrySetLsb(double? value);
        ElementCheckResult TrySetLowerLimit(double? value);
        ElementCheckResult TrySetUpperLimit(double? value);
    }

    public partial interface IRationalConversion : IConversion
    {
        double? LowerLimit { get; }
        double? UpperLimit { get; }
        ElementCheckResult TrySetLowerLimit(double? value);
        ElementCheckResult TrySetUpperLimit(double? value);
        string GetReadableNumerator(int index);
        string GetReadableDenominator(int index);
        ElementCheckResult TrySetReadableNumerator(string value, int index);
        ElementCheckResult TrySetReadableDenominator(string value, int index);
    }

    public partial interface ITexttableConversion : IConversion
    {
        IARListDescriptor<ICompuScale> Scales { get; }
        string CompuDefaultTextValue { get; }
        ICompuScale AddNewTextScale();
        void DeleteScale(ICompuScale scale);
        ElementCheckResult TrySetCompuDefaultTextValue(string value);
    }

    public partial interface ITableConversion : IConversion
    {
        IARListDescriptor<ICompuScale> Scales { get; }
        string CompuDefaultValue { get; }
        ICompuScale AddNewScale();
        void DeleteScale(ICompuScale scale);
        ElementCheckResult TrySetCompuDefaultValue(string value);
    }

    public partial interface IBitfieldTexttableConversion : IConversion
    {
        IARListDescriptor<ICompuScale> Scales { get; }
        ICompuScale AddNewScale();
        void DeleteScale(ICompuScale scale);
    }

    public partial interface ILinearAndTexttableConversion : IConversion
    {
        ILinearConversion LinearPart { get; }
        ITexttableConversion TextPart { get; }
    }

    public partial interface IRationalAndTexttableConversion : IConversion
    {
        IRationalConversion RationalPart { get; }
        ITexttableConversion TextPart { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    /// <summary>A limit value (possibly a formula).</summary>
    public partial interface ILimitValueVariationPoint : IARObject
    {
        string ReadableContent();
    }

    /// <summary>A numerical value (possibly a formula).</summary>
    public partial interface INumericalValueVariationPoint : IARObject
    {
        string ReadableContent();
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.Documentation.TextModel
{
    /// <summary>A description: one paragraph per language.</summary>
    public partial interface IMultiLanguageOverviewParagraph : IARObject
    {
        IARListDescriptor<ILOverviewParagraph> L2 { get; }
    }

    /// <summary>The paragraph of one language.</summary>
    public partial interface ILOverviewParagraph : IARObject
    {
        IMixedContent MixedContent { get; }
    }

    public partial interface IMixedContent
    {
        IARListDescriptor<IMixedContentElement> MixedContentElements { get; }
    }

    /// <summary>One piece of mixed content.</summary>
    public partial interface IMixedContentElement
    {
        string StringElement { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>An element that lives in a package.</summary>
    public partial interface IPackageableElement : IIdentifiable
    {
    }

    /// <summary>A package of elements.</summary>
    public partial interface IARPackage : IIdentifiable
    {
        IARListDescriptor<IPackageableElement> Elements { get; }
    }

    public partial interface IReferrable
    {
        /// <summary>The package the element lives in.</summary>
        IARPackage OwningPackage { get; }
    }
}
