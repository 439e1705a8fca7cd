// Stand-in for the host application's software system helpers (constant values, mode groups): not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    /// <summary>The kinds of constant value a value helper edits.</summary>
    /// <remarks>
    /// The callers name "no value yet" None, none, NoExistingElement and NullRef, and "a reference to a constant" Reference,
    /// constantReference, LocalReference and VariableDataPrototypeIRef: one value under each group of names.
    /// </remarks>
    public enum ConstantValuePattern
    {
        None, Invalid, Number, Numerical, Text, String, Ascii, Reference, SymbolicReference, CapsuledElement, Array, Record,
        Matrix, CompoundPrimitive, Application, BooleanLiteral, NumericalLiteral, RecordConstant, literal, functionCall, noLiteral,
        none = None, NoExistingElement = None, NullRef = None,
        constantReference = Reference, LocalReference = Reference, VariableDataPrototypeIRef = Reference
    }

    /// <summary>Whether a constant can be made for a data type, or why not.</summary>
    /// <remarks>
    /// The callers name the positive answer in several ways (Ok, NoError, NoProblems, CanBeCreated, True, Yes, kYes): one value
    /// under all these names. <c>No</c> is the answer "no constant can be made".
    /// </remarks>
    public enum CanCreateConstantKind
    {
        Ok, DynamicArrayLength, VariableArrayLength, No,
        NoError = Ok, NoProblems = Ok, CanBeCreated = Ok, True = Ok, Yes = Ok, kYes = Ok
    }

    /// <summary>Edits one node of a constant value: its label, its scalar text and its sub-values.</summary>
    public partial interface IConstantValueHelper
    {
        string ShortLabel { get; }
        string ReadableScalar { get; }
        IValueContHelper SwValueCont { get; }

        ConstantValuePattern GetPattern();
        IEnumerable<IConstantValueHelper> SubElements();
        ElementCheckResult CheckShortLabel();
        ElementCheckResult TrySetShortLabel(string shortLabel);
        ElementCheckResult CheckReadableScalar();
        ElementCheckResult TrySetReadableScalar(string scalar);

        /// <summary>Makes the value for a data type.</summary>
        ElementCheckResult TryCreateForDataType(ITypeTref dataType);

        /// <summary>The helper of the value a reference leads to (itself if it is no reference).</summary>
        IConstantValueHelper ResolveReference();
    }

    /// <summary>The numbers of a value container (column-major) and its dimensions.</summary>
    public partial interface IValueContHelper
    {
        int[] GetDimensions();
        ElementCheckResult TryGetValues(out double[] values);
        ElementCheckResult TrySetValues(double[] values);
        ElementCheckResult TrySetValues(int[] dimensions, double[] values);
    }

    /// <summary>What the host knows of mode declaration groups.</summary>
    public static partial class ModeDeclarationGroupInfo
    {
        public static readonly string[] ValidCategories = { "ALPHABETIC_ORDER", "EXPLICIT_ORDER" };
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CommonStructure.Constants
{
    public static partial class ConstantHelper
    {
        /// <summary>Why no constant can be made for the data type.</summary>
        public static string GetMessageForCanCreateConstantKind(CanCreateConstantKind kind, ITypeTref dataType)
        {
            return $"No constant can be created for '{dataType?.ShortName.Value}': {kind}.";
        }
    }
}
