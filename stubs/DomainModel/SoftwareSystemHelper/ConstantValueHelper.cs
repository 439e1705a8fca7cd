// Stand-in for the host application's constant values (value specifications, their helpers and readable texts):
// not part of this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants
{
    public partial interface IValueSpecification
    {
        /// <summary>The label of the value (the name of the record element it stands for).</summary>
        IARPropertyDescriptor<string> ShortLabel { get; }
    }

    public partial interface INumericalValueSpecification
    {
        IARPropertyDescriptor<double?> Value { get; }
    }

    public partial interface IApplicationValueSpecification
    {
        IARPropertyDescriptor<double?> Value { get; }

        /// <summary>The value where it is a text (VT, as of a STRING type) rather than a number.</summary>
        IARPropertyDescriptor<string> Vt { get; }

        /// <summary>VAL_BLK for a value block, CURVE, MAP, ... for a compound primitive; its numbers are then in the value container.</summary>
        IARPropertyDescriptor<string> Category { get; }

        /// <summary>The value container: its dimensions and its numbers (column-major).</summary>
        IARPropertyDescriptor<int[]> SwArraysize { get; }

        IARPropertyDescriptor<double[]> SwValuesPhys { get; }
    }

    /// <summary>A value given as a text.</summary>
    public partial interface ITextValueSpecification : IValueSpecification
    {
        IARPropertyDescriptor<string> Value { get; }
    }

    /// <summary>The value of an array: one value per element.</summary>
    public partial interface IArrayValueSpecification : IValueSpecification
    {
        ICreateableListDescriptor<IValueSpecification> Elements { get; }
    }

    /// <summary>The value of a record: one value per record element.</summary>
    public partial interface IRecordValueSpecification : IValueSpecification
    {
        ICreateableListDescriptor<IValueSpecification> Fields { get; }
    }

    /// <summary>A value given by a constant.</summary>
    public partial interface IConstantReference : IValueSpecification
    {
        IARPropertyDescriptor<IConstantSpecification> ConstantRef { get; }
    }

    /// <summary>A constant lives in a package.</summary>
    public partial interface IConstantSpecification : IPackageableElement
    {
    }

    public static partial class ConstantSpecificationExtension
    {
        /// <summary>The helper that edits the constant's value.</summary>
        public static SoftwareSystemHelper.IConstantValueHelper GetValueSpecProxy(this IConstantSpecification constant)
        {
            return new SoftwareSystemHelper.ConstantValueHelper(constant.ValueSpec);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;

    public static partial class ValueSpecificationExtension
    {
        /// <summary>The value as a text: a number or text as is, a constant by its name, a record as {...}, an array as [...].</summary>
        public static string ReadableString(this IValueSpecification value)
        {
            switch (value)
            {
                case INumericalValueSpecification numerical:
                    return Number(numerical.Value.Value);
                case IApplicationValueSpecification application:
                    return application.Vt.Value ?? Number(application.Value.Value);
                case ITextValueSpecification text:
                    return text.Value.Value ?? string.Empty;
                case IConstantReference reference:
                    return reference.ConstantRef.Value?.ShortName.Value ?? string.Empty;
                case IRecordValueSpecification record:
                    return "{" + string.Join(", ", record.Fields.Select(ReadableString)) + "}";
                case IArrayValueSpecification array:
                    return "[" + string.Join(", ", array.Elements.Select(ReadableString)) + "]";
                default:
                    return string.Empty;
            }
        }

        /// <summary>The init value as a text (a constant by its name).</summary>
        public static string ReadableConstantString(this IValueSpecification value)
        {
            return value.ReadableString();
        }

        private static string Number(double? number)
        {
            return number?.ToString("R", CultureInfo.InvariantCulture) ?? string.Empty;
        }

        /// <summary>Opens the element for editing in a dialog.</summary>
        public static IValueDialogContainer OpenDialog(this IBaseElement element)
        {
            return new ValueDialogContainer();
        }

        /// <summary>
        /// The stand-in's edits are made at once, so there is nothing to commit; with no dialog of the stand-in
        /// editing anything between open and dispose, there is nothing to take back either.
        /// </summary>
        private sealed class ValueDialogContainer : IValueDialogContainer
        {
            public bool CommitDialog { get; set; }

            public void Dispose()
            {
            }
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    /// <summary>
    /// Edits the value held in one place: the descriptor it is made for, or one value of a record or array. Its value is
    /// the value held there; creating puts a new value there.
    /// </summary>
    internal partial class ConstantValueHelper : IConstantValueHelper
    {
        private readonly Func<IValueSpecification> read;
        private readonly Action<IValueSpecification> write;
        private readonly IBaseElement owner;

        public ConstantValueHelper(IPropertyDescriptor<IValueSpecification> descriptor)
            : this(() => descriptor.Value, descriptor.Set, (descriptor as PropertyDescriptor<IValueSpecification>)?.Owner)
        {
        }

        private ConstantValueHelper(Func<IValueSpecification> read, Action<IValueSpecification> write, IBaseElement owner)
        {
            this.read = read;
            this.write = write;
            this.owner = owner;
        }

        private IValueSpecification Value => read();

        public string ShortLabel => Value?.ShortLabel.Value ?? string.Empty;

        public string ReadableScalar => Value is IRecordValueSpecification || Value is IArrayValueSpecification ? string.Empty : Value.ReadableString();

        /// <summary>The value container of a value block or compound primitive; null for other values.</summary>
        public IValueContHelper SwValueCont => GetPattern() == ConstantValuePattern.Matrix || GetPattern() == ConstantValuePattern.CompoundPrimitive
            ? new ValueContHelper((IApplicationValueSpecification)Value) : null;

        public ConstantValuePattern GetPattern()
        {
            switch (Value)
            {
                case null:
                    return ConstantValuePattern.NoExistingElement;
                case IConstantReference _:
                    return ConstantValuePattern.LocalReference;
                case IRecordValueSpecification _:
                    return ConstantValuePattern.Record;
                case IArrayValueSpecification _:
                    return ConstantValuePattern.Array;
                case ITextValueSpecification _:
                    return ConstantValuePattern.Text;
                case INumericalValueSpecification _:
                    return ConstantValuePattern.Numerical;
                case IApplicationValueSpecification application:
                    return application.Category.Value == "VAL_BLK" ? ConstantValuePattern.Matrix
                        : application.Category.Value != null && application.Category.Value != "VALUE" && application.Category.Value != "BOOLEAN" ? ConstantValuePattern.CompoundPrimitive
                        : ConstantValuePattern.Application;
                default:
                    return ConstantValuePattern.None;
            }
        }

        public IEnumerable<IConstantValueHelper> SubElements()
        {
            IValueSpecification value = Value;
            IList<IValueSpecification> parts = (value as IRecordValueSpecification)?.Fields ?? (value as IArrayValueSpecification)?.Elements;
            return parts == null ? Enumerable.Empty<IConstantValueHelper>()
                : Enumerable.Range(0, parts.Count).Select(index => new ConstantValueHelper(() => parts[index], part => parts[index] = part, value)).ToList();
        }

        public ElementCheckResult CheckShortLabel()
        {
            return ElementCheckResult.Empty;
        }

        public ElementCheckResult TrySetShortLabel(string shortLabel)
        {
            return Value == null ? ElementCheckResult.Fail("There is no value to label.") : Value.ShortLabel.TrySet(shortLabel);
        }

        public ElementCheckResult CheckReadableScalar()
        {
            return ElementCheckResult.Empty;
        }

        public ElementCheckResult TrySetReadableScalar(string scalar)
        {
            switch (Value)
            {
                case ITextValueSpecification text:
                    return text.Value.TrySet(scalar);
                case INumericalValueSpecification numerical:
                    return TrySetNumber(numerical.Value, scalar);
                case IApplicationValueSpecification application:
                    // A text that is no number is kept as the value's text, a number (or nothing) as its number.
                    bool isText = !string.IsNullOrWhiteSpace(scalar) && !double.TryParse(scalar, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                    application.Vt.Set(isText ? scalar : null);
                    return isText ? application.Value.TrySet(null) : TrySetNumber(application.Value, scalar);
                default:
                    return ElementCheckResult.Fail("This value has no scalar of its own.");
            }
        }

        public ElementCheckResult TryCreateForDataType(ITypeTref dataType)
        {
            Layout layout = Layout.Of(dataType);
            if (layout == null)
            {
                return ElementCheckResult.Fail("No value can be made for this data type.");
            }

            write(layout.Make(owner));
            return ElementCheckResult.Empty;
        }

        public IConstantValueHelper ResolveReference()
        {
            IConstantSpecification constant = TryGetReferenceTarget();
            return constant == null ? this : new ConstantValueHelper(constant.ValueSpec);
        }

        /// <summary>Makes a constant for the data type in the component's package, named after what it initializes, and refers to it.</summary>
        public ElementCheckResult TryCreateGlobal(IAutosarDataType dataType, IARElement component, IPortPrototype port, IIdentifiable dataElement)
        {
            IARPackage package = component?.OwningPackage;
            Layout layout = Layout.Of(dataType);
            if (package == null || layout == null)
            {
                return ElementCheckResult.Fail(package == null ? "The component is in no package to hold the constant." : "No value can be made for this data type.");
            }

            var constant = ElementFactory.CreateOwned<IConstantSpecification>(package);
            constant.ShortName.Set(string.Join("_", new IReferrable[] { component, port, dataElement }.Where(named => named != null).Select(named => named.ShortName.Value)));
            constant.ValueSpec.Set(layout.Make(constant));
            package.Elements.Add(constant);
            return TryMakeConstantReference(constant);
        }

        public bool CheckCompatibilityToDataType(IAutosarDataType dataType)
        {
            return Layout.Of(dataType)?.Fits(Value) ?? false;
        }

        public IConstantSpecification TryGetReferenceTarget()
        {
            return (Value as IConstantReference)?.ConstantRef.Value;
        }

        public ElementCheckResult TryMakeConstantReference(IConstantSpecification constantSpecification)
        {
            if (constantSpecification == null)
            {
                return ElementCheckResult.Fail("No constant was chosen.");
            }

            var reference = ElementFactory.CreateOwned<IConstantReference>(owner);
            reference.ConstantRef.Set(constantSpecification);
            write(reference);
            return ElementCheckResult.Empty;
        }

        public IBaseElement ThisValue()
        {
            return Value;
        }

        /// <summary>Sets the number of <paramref name="descriptor"/> from a text; an empty text clears it.</summary>
        private static ElementCheckResult TrySetNumber(IPropertyDescriptor<double?> descriptor, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return descriptor.TrySet(null);
            }

            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number)
                ? descriptor.TrySet(number) : ElementCheckResult.Fail($"'{text}' is not a number.");
        }

        /// <summary>The shape of the value a data type holds: a number, a text, a record of labelled parts or an array.</summary>
        private sealed class Layout
        {
            private readonly char kind;
            private readonly List<Layout> parts;
            private string label;

            /// <summary>Of an application value (a value block or compound primitive): the category of its data type.</summary>
            private string category;

            private Layout(char kind, IEnumerable<Layout> parts = null)
            {
                this.kind = kind;
                this.parts = parts?.ToList() ?? new List<Layout>();
            }

            /// <summary>The layout of an application or implementation data type (or implementation type element); null for another type.</summary>
            public static Layout Of(object dataType)
            {
                switch (dataType)
                {
                    case IApplicationRecordDataType record:
                        return new Layout('{', record.Elements.Select(element => Of(element.TypeTref.Value)?.Labelled(element.ShortName.Value)));
                    case IApplicationArrayDataType array:
                        return new Layout('[', Enumerable.Repeat(Of(array.ElementTypeTRef), Count(array.MaxNumberOfElements?.ReadableContent())));
                    case IApplicationPrimitiveDataType primitive:
                        return primitive.Category.Value == "STRING" ? new Layout('t')
                            : primitive.Category.Value == null || primitive.Category.Value == "VALUE" || primitive.Category.Value == "BOOLEAN" ? new Layout('n')
                            : new Layout('a') { category = primitive.Category.Value };
                    case IImplementationDataType type:
                        return OfImplementation(type.Category.Value, type.SubElements, type.GetEffectiveArraySize(), type.GetAbstractTypeReference());
                    case IImplementationDataTypeElement element:
                        return OfImplementation(element.Category.Value, element.SubElements, element.GetEffectiveArraySize(), element.GetTypeReference());
                    default:
                        return null;
                }
            }

            private static Layout OfImplementation(string category, IList<IImplementationDataTypeElement> subElements, AUTOSAR.GenericStructure.VariantHandling.INumericalValueVariationPoint arraySize, object typeReference)
            {
                switch (category)
                {
                    case "STRUCTURE":
                    case "UNION":
                        return new Layout('{', subElements.Select(element => Of(element)?.Labelled(element.ShortName.Value)));
                    case "ARRAY":
                        return new Layout('[', Enumerable.Repeat(Of(subElements.FirstOrDefault()), Count(arraySize?.ReadableContent())));
                    case "TYPE_REFERENCE":
                        return Of(typeReference);
                    default:
                        return new Layout('n');
                }
            }

            private static int Count(string size)
            {
                return int.TryParse(size, NumberStyles.Integer, CultureInfo.InvariantCulture, out int count) && count > 0 ? count : 0;
            }

            private Layout Labelled(string shortLabel)
            {
                var labelled = new Layout(kind, parts) { label = shortLabel, category = category };
                return labelled;
            }

            /// <summary>A new value of this layout owned by <paramref name="owner"/>.</summary>
            public IValueSpecification Make(IBaseElement owner)
            {
                IValueSpecification value = kind == '{' ? ElementFactory.CreateOwned<IRecordValueSpecification>(owner)
                    : kind == '[' ? ElementFactory.CreateOwned<IArrayValueSpecification>(owner)
                    : kind == 't' ? ElementFactory.CreateOwned<ITextValueSpecification>(owner)
                    : kind == 'a' ? ElementFactory.CreateOwned<IApplicationValueSpecification>(owner)
                    : (IValueSpecification)ElementFactory.CreateOwned<INumericalValueSpecification>(owner);
                value.ShortLabel.Set(label);
                (value as IApplicationValueSpecification)?.Category.Set(category);
                IList<IValueSpecification> list = (value as IRecordValueSpecification)?.Fields ?? (value as IArrayValueSpecification)?.Elements;
                foreach (Layout part in parts.Where(part => part != null))
                {
                    list.Add(part.Make(value));
                }

                return value;
            }

            /// <summary>Whether the value (or the value of the constant it refers to) has this layout.</summary>
            public bool Fits(IValueSpecification value)
            {
                value = (value as IConstantReference)?.ConstantRef.Value?.ValueSpec.Value ?? value;
                IList<IValueSpecification> list = kind == '{' ? (value as IRecordValueSpecification)?.Fields
                    : kind == '[' ? (value as IArrayValueSpecification)?.Elements : null;
                switch (kind)
                {
                    case 't':
                        return value is ITextValueSpecification;
                    case 'n':
                        return value is INumericalValueSpecification || value is IApplicationValueSpecification;
                    default:
                        return list != null && list.Count == parts.Count && parts.Zip(list, (part, item) => part != null && part.Fits(item)).All(fits => fits);
                }
            }
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

    public static partial class InitValueProxyExtension
    {
        /// <summary>The helper that edits the init value.</summary>
        public static IConstantValueHelper GetInitValueProxy(this IParameterDataPrototype parameter)
        {
            return new ConstantValueHelper(parameter.InitValue);
        }

        /// <summary>The helper that edits the init value.</summary>
        public static IConstantValueHelper GetInitValueProxy(this IVariableDataPrototype variable)
        {
            return new ConstantValueHelper(variable.InitValue);
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication
{
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

    /// <summary>The helpers that edit the init values of the com specs.</summary>
    public static partial class ComSpecInitValueProxyExtension
    {
        public static IConstantValueHelper GetInitValueProxy(this INonqueuedSenderComSpec comSpec) => new ConstantValueHelper(comSpec.InitValue);

        public static IConstantValueHelper GetInitValueProxy(this INonqueuedReceiverComSpec comSpec) => new ConstantValueHelper(comSpec.InitValue);

        public static IConstantValueHelper GetInitValueProxy(this INvRequireComSpec comSpec) => new ConstantValueHelper(comSpec.InitValue);

        public static IConstantValueHelper GetInitValueProxy(this IParameterProvideComSpec comSpec) => new ConstantValueHelper(comSpec.InitValue);

        public static IConstantValueHelper GetInitValueProxy(this IParameterRequireComSpec comSpec) => new ConstantValueHelper(comSpec.InitValue);

        public static IConstantValueHelper GetRamBlockInitValueProxy(this INvProvideComSpec comSpec) => new ConstantValueHelper(comSpec.RamBlockInitValue);

        public static IConstantValueHelper GetRomBlockInitValueProxy(this INvProvideComSpec comSpec) => new ConstantValueHelper(comSpec.RomBlockInitValue);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ComSpec
{
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

    /// <summary>The helpers that edit the init values of the adaptive com specs.</summary>
    public static partial class AdaptiveComSpecInitValueProxyExtension
    {
        public static IConstantValueHelper GetInitValueProxy(this IFieldSenderComSpec comSpec) => new ConstantValueHelper(comSpec.InitValue);

        /// <summary>Only a required persistency com spec has an init value; null for another.</summary>
        public static IConstantValueHelper GetInitValueProxy(this IPersistencyDataComSpec comSpec)
        {
            return comSpec is IPersistencyDataRequiredComSpec required ? new ConstantValueHelper(required.InitValue) : null;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

    public static partial class PortDefinedArgumentValueExtension
    {
        /// <summary>The helper that edits the argument's value.</summary>
        public static IConstantValueHelper GetValueProxy(this IPortDefinedArgumentValue argumentValue)
        {
            return new ConstantValueHelper(argumentValue.Value);
        }
    }
}
