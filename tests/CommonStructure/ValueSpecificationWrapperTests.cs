/*
 * Exercises the wrappers that show a value specification in the constant editor. The element
 * wrapper handles labels, scalars and nested sub-values, the container entry wrapper handles one
 * value of an array-like application value, and the table row wrapper handles map rows. The
 * helpers put the value under test into a parameter's init value and hand its helper to the
 * wrapper, together with a dialog whose IsReadOnly flag the wrappers read. Refused input stays
 * visible in the wrapper and is flagged by HasError, while the model keeps its last accepted
 * value.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants.Table;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using Xunit;

namespace SoftwareSystems.Tests.CommonStructure
{
    public class ValueSpecificationWrapperTests
    {
        private static IPropertyViewModel Dialog(bool readOnly = false)
        {
            var dialog = ElementFactory.Create<IPropertyViewModel>();
            dialog.IsReadOnly = readOnly;
            return dialog;
        }

        /// <summary>The helper of the init value of a parameter holding <paramref name="value"/> (none when null).</summary>
        private static IConstantValueHelper InitValue(IValueSpecification value)
        {
            var parameter = ElementFactory.Create<IParameterDataPrototype>();
            parameter.InitValue.Set(value);
            return parameter.GetInitValueProxy();
        }

        /// <summary>
        /// Parts are added as record fields or as array elements, whichever collection T has;
        /// callers pass parts only for those two kinds.
        /// </summary>
        private static T Made<T>(params IValueSpecification[] parts) where T : class, IValueSpecification
        {
            T value = ElementFactory.Create<T>();
            foreach (IValueSpecification part in parts)
            {
                ((value as IRecordValueSpecification)?.Fields ?? (value as IArrayValueSpecification)?.Elements).Add(part);
            }

            return value;
        }

        /// <summary>The helper of an application value of the category holding <paramref name="values"/> (column-major) with the given dimensions.</summary>
        private static IConstantValueHelper Container(string category, double[] values, params int[] dimensions)
        {
            // The dimensions go to SwArraysize and the values to SwValuesPhys. A null values array
            // leaves the container unreadable, which the tests use to check for empty rows.
            var value = ElementFactory.Create<IApplicationValueSpecification>();
            value.Category.Set(category);
            value.SwArraysize.Set(dimensions);
            value.SwValuesPhys.Set(values);
            return InitValue(value);
        }

        [Fact]
        public void ShowsTheLabelAndKeepsARefusedOneUntilAnAcceptedOneIsTyped()
        {
            var parameter = ElementFactory.Create<IParameterDataPrototype>();
            var wrapper = new ValueSpecificationElementWrapper(parameter.GetInitValueProxy(), Dialog());

            // Without a value there is nothing to label: the label is refused.
            Assert.Equal(string.Empty, wrapper.ShortLabel);
            // The refused label "b c" stays visible and HasError is set.
            wrapper.ShortLabel = "b c";
            Assert.Equal("b c", wrapper.ShortLabel);
            Assert.True(wrapper.HasError);

            // Once a text value exists, the label "b" is accepted, written to the model and the
            // error is cleared.
            parameter.InitValue.Set(ElementFactory.Create<ITextValueSpecification>());
            wrapper.ShortLabel = "b";
            Assert.Equal("b", wrapper.ShortLabel);
            Assert.Equal("b", parameter.InitValue.Value.ShortLabel.Value);
            Assert.False(wrapper.HasError);
        }

        [Fact]
        public void ARefusedScalarIsKeptAndMarked()
        {
            var wrapper = new ValueSpecificationElementWrapper(InitValue(Made<INumericalValueSpecification>()), Dialog());

            // "x" is not a number, so the numerical value keeps its content while the wrapper
            // shows the text with the error flag.
            wrapper.Scalar = "x";
            Assert.Equal("x", wrapper.Scalar);
            Assert.True(wrapper.HasError);
        }

        [Fact]
        public void OnlyTextLikeValuesOfAWritableDialogHaveAnEditableScalar()
        {
            // Text and numerical values are editable. A read-only dialog, an array, a record and a
            // constant reference each make the scalar read-only.
            Assert.False(new ValueSpecificationElementWrapper(InitValue(Made<ITextValueSpecification>()), Dialog()).IsScalarReadOnly);
            Assert.False(new ValueSpecificationElementWrapper(InitValue(Made<INumericalValueSpecification>()), Dialog()).IsScalarReadOnly);
            Assert.True(new ValueSpecificationElementWrapper(InitValue(Made<ITextValueSpecification>()), Dialog(readOnly: true)).IsScalarReadOnly);
            Assert.True(new ValueSpecificationElementWrapper(InitValue(Made<IArrayValueSpecification>()), Dialog()).IsScalarReadOnly);
            Assert.True(new ValueSpecificationElementWrapper(InitValue(Made<IRecordValueSpecification>()), Dialog()).IsScalarReadOnly);
            Assert.True(new ValueSpecificationElementWrapper(InitValue(Made<IConstantReference>()), Dialog()).IsScalarReadOnly);
        }

        [Fact]
        public void AMatrixHasOneRowPerValueAndOtherValuesNestTheirSubValues()
        {
            // A VAL_BLK of size 3 gives one ValueContElementWrapper row per value, and row 1 reads
            // 2.0 as "2".
            IConstantValueHelper matrix = Container("VAL_BLK", new[] { 1.0, 2.0, 3.0 }, 3);
            var matrixWrapper = new ValueSpecificationElementWrapper(matrix, Dialog());
            Assert.Equal(3, matrixWrapper.SubElements.Count);
            Assert.All(matrixWrapper.SubElements, row => Assert.IsType<ValueContElementWrapper>(row));
            Assert.Equal("2", matrixWrapper.SubElements[1].Scalar);

            // A record holding an array holding a number nests one row level per container: one
            // field row with one element row under it.
            IConstantValueHelper record = InitValue(Made<IRecordValueSpecification>(Made<IArrayValueSpecification>(Made<INumericalValueSpecification>())));
            var recordWrapper = new ValueSpecificationElementWrapper(record, Dialog());
            Assert.Single(recordWrapper.SubElements);
            Assert.Single(recordWrapper.SubElements[0].SubElements);

            // When the values cannot be read, the matrix gets no rows rather than two empty ones.
            IConstantValueHelper unreadable = Container("VAL_BLK", null, 2);
            Assert.Empty(new ValueSpecificationElementWrapper(unreadable, Dialog()).SubElements);
        }

        [Fact]
        public void AMatrixEntryWritesOnlyItsOwnValueAndKeepsTextItCannotRead()
        {
            IValueContHelper container = Container("VAL_BLK", new[] { 1.0, 2.0, 3.0 }, 3).SwValueCont;
            var entry = new ValueContElementWrapper(container, 1, Dialog());

            // " -2e3 " is trimmed and parsed to -2000. It is written at index 1 only and read back
            // formatted as "-2000".
            entry.Scalar = " -2e3 ";
            container.TryGetValues(out double[] values);
            Assert.Equal(new[] { 1.0, -2000.0, 3.0 }, values);
            Assert.Equal("-2000", entry.Scalar);

            // "abc" does not parse and "1e400" lies beyond the range of double. Both are kept as
            // typed and flagged, and the stored values stay 1, -2000, 3.
            foreach (string text in new[] { "abc", "1e400" })
            {
                entry.Scalar = text;
                Assert.Equal(text, entry.Scalar);
                Assert.True(entry.HasError);
            }

            container.TryGetValues(out values);
            Assert.Equal(new[] { 1.0, -2000.0, 3.0 }, values);
            Assert.True(entry.IsShortLabelReadOnly);
        }

        [Fact]
        public void AMapRowHasOneCellPerColumnAndNoneWhenTheValuesCannotBeRead()
        {
            // A 3 by 2 MAP stores six values column-major, so row 1 takes indices 1 and 1 + 3 = 4
            // and is captioned Y[1].
            IConstantValueHelper map = Container("MAP", new double[6], 3, 2);
            var row = new TableRowWrapper(map, 1, Dialog());
            Assert.Equal("Y[1]", row.RowCaption);
            Assert.Equal(new[] { 1, 4 }, row.SubElements.Select(cell => cell.Index));

            IConstantValueHelper unreadable = Container("MAP", null, 3, 2);
            // Unreadable values give the row no cells.
            Assert.Empty(new TableRowWrapper(unreadable, 0, Dialog()).SubElements);
        }
    }
}
