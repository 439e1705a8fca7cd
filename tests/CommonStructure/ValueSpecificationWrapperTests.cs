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
        private static readonly ElementCheckResult Refused = ElementCheckResult.Fail("not allowed");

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

        private static T Made<T>(params IValueSpecification[] parts) where T : class, IValueSpecification
        {
            T value = ElementFactory.Create<T>();
            foreach (IValueSpecification part in parts)
            {
                ((value as IRecordValueSpecification)?.Fields ?? (value as IArrayValueSpecification)?.Elements).Add(part);
            }

            return value;
        }

        /// <summary>A value container holding <paramref name="values"/> (column-major) with the given dimensions.</summary>
        private static IValueContHelper Container(double[] values, params int[] dimensions)
        {
            return new Answers<IValueContHelper>()
                .On("GetDimensions", dimensions)
                .On("TryGetValues", arguments =>
                {
                    arguments[0] = values?.ToArray();
                    return values == null ? Refused : ElementCheckResult.Empty;
                })
                .On("TrySetValues", arguments =>
                {
                    ((double[])arguments[0]).CopyTo(values, 0);
                    return ElementCheckResult.Empty;
                })
                .Create();
        }

        private static Answers<IConstantValueHelper> Value(ConstantValuePattern pattern)
        {
            return new Answers<IConstantValueHelper>().On("GetPattern", pattern);
        }

        [Fact]
        public void ShowsTheLabelAndKeepsARefusedOneUntilAnAcceptedOneIsTyped()
        {
            var parameter = ElementFactory.Create<IParameterDataPrototype>();
            var wrapper = new ValueSpecificationElementWrapper(parameter.GetInitValueProxy(), Dialog());

            // Without a value there is nothing to label: the label is refused.
            Assert.Equal(string.Empty, wrapper.ShortLabel);
            wrapper.ShortLabel = "b c";
            Assert.Equal("b c", wrapper.ShortLabel);
            Assert.True(wrapper.HasError);

            parameter.InitValue.Set(ElementFactory.Create<ITextValueSpecification>());
            wrapper.ShortLabel = "b";
            Assert.Equal("b", wrapper.ShortLabel);
            Assert.Equal("b", parameter.InitValue.Value.ShortLabel.Value);
            Assert.False(wrapper.HasError);
        }

        [Fact]
        public void AScalarThatFailsItsCheckShowsEmptyAndARefusedScalarIsKept()
        {
            IConstantValueHelper helper = Value(ConstantValuePattern.Text)
                .On("get_ReadableScalar", "stale")
                .On("CheckReadableScalar", Refused)
                .On("TrySetReadableScalar", Refused)
                .Create();
            var wrapper = new ValueSpecificationElementWrapper(helper, Dialog());

            Assert.Equal(string.Empty, wrapper.Scalar);
            wrapper.Scalar = "x";
            Assert.Equal("x", wrapper.Scalar);
            Assert.True(wrapper.HasError);
        }

        [Fact]
        public void OnlyTextLikeValuesOfAWritableDialogHaveAnEditableScalar()
        {
            Assert.False(new ValueSpecificationElementWrapper(InitValue(Made<ITextValueSpecification>()), Dialog()).IsScalarReadOnly);
            Assert.False(new ValueSpecificationElementWrapper(InitValue(Made<INumericalValueSpecification>()), Dialog()).IsScalarReadOnly);
            Assert.True(new ValueSpecificationElementWrapper(InitValue(Made<ITextValueSpecification>()), Dialog(readOnly: true)).IsScalarReadOnly);
            Assert.True(new ValueSpecificationElementWrapper(InitValue(Made<IArrayValueSpecification>()), Dialog()).IsScalarReadOnly);
            Assert.True(new ValueSpecificationElementWrapper(InitValue(Made<IRecordValueSpecification>()), Dialog()).IsScalarReadOnly);
        }

        [Fact]
        public void AMatrixHasOneRowPerValueAndOtherValuesNestTheirSubValues()
        {
            IConstantValueHelper matrix = Value(ConstantValuePattern.Matrix).On("get_SwValueCont", Container(new[] { 1.0, 2.0, 3.0 }, 3)).Create();
            var matrixWrapper = new ValueSpecificationElementWrapper(matrix, Dialog());
            Assert.Equal(3, matrixWrapper.SubElements.Count);
            Assert.All(matrixWrapper.SubElements, row => Assert.IsType<ValueContElementWrapper>(row));
            Assert.Equal("2", matrixWrapper.SubElements[1].Scalar);

            IConstantValueHelper record = InitValue(Made<IRecordValueSpecification>(Made<IArrayValueSpecification>(Made<INumericalValueSpecification>())));
            var recordWrapper = new ValueSpecificationElementWrapper(record, Dialog());
            Assert.Single(recordWrapper.SubElements);
            Assert.Single(recordWrapper.SubElements[0].SubElements);

            IConstantValueHelper unreadable = Value(ConstantValuePattern.Matrix).On("get_SwValueCont", Container(null, 2)).Create();
            Assert.Empty(new ValueSpecificationElementWrapper(unreadable, Dialog()).SubElements);
        }

        [Fact]
        public void AMatrixEntryWritesOnlyItsOwnValueAndKeepsTextItCannotRead()
        {
            var values = new[] { 1.0, 2.0, 3.0 };
            var entry = new ValueContElementWrapper(Container(values, 3), 1, Dialog());

            entry.Scalar = " -2e3 ";
            Assert.Equal(new[] { 1.0, -2000.0, 3.0 }, values);
            Assert.Equal("-2000", entry.Scalar);

            foreach (string text in new[] { "abc", "1e400" })
            {
                entry.Scalar = text;
                Assert.Equal(text, entry.Scalar);
                Assert.True(entry.HasError);
            }

            Assert.Equal(new[] { 1.0, -2000.0, 3.0 }, values);
            Assert.True(entry.IsShortLabelReadOnly);
        }

        [Fact]
        public void AMapRowHasOneCellPerColumnAndNoneWhenTheValuesCannotBeRead()
        {
            IConstantValueHelper map = Value(ConstantValuePattern.CompoundPrimitive).On("get_SwValueCont", Container(new double[6], 3, 2)).Create();
            var row = new TableRowWrapper(map, 1, Dialog());
            Assert.Equal("Y[1]", row.RowCaption);
            Assert.Equal(new[] { 1, 4 }, row.SubElements.Select(cell => cell.Index));

            IConstantValueHelper unreadable = Value(ConstantValuePattern.CompoundPrimitive).On("get_SwValueCont", Container(null, 3, 2)).Create();
            Assert.Empty(new TableRowWrapper(unreadable, 0, Dialog()).SubElements);
        }
    }
}
