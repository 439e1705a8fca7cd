/*
 * Tests check three wrappers that present one ICompuScale as editable dialog cells: a text scale,
 * a table scale and a bitfield scale. Each test makes a scale with ElementFactory, sets it as the
 * wrapper's Element, writes the cells and then checks both the wrapper and the model behind it.
 * The last test wraps the scale in a Castle DynamicProxy so that the model refuses every symbol,
 * and follows the wrapper's error state through the owner check.
 */
using System.Collections.Generic;
using Castle.DynamicProxy;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.ComputationMethod
{
    public class CompuScaleWrapperTests
    {
        [Fact]
        public void TextScaleShowsEmptyCellsUntilItsConstantIsWrittenThenShowsIt()
        {
            var scale = ElementFactory.Create<ICompuScale>();
            var wrapper = new TextScalesElementWrapper { Element = scale };
            var changed = new List<string>();
            // Records the name of each change notification in order, so the later check can expect
            // exactly one per written cell: TextValue, then Symbol.
            wrapper.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.Equal(string.Empty, wrapper.TextValue);
            Assert.Equal(string.Empty, wrapper.Symbol);

            wrapper.TextValue = "ON";
            wrapper.Symbol = "SYM_ON";

            // The cells read as empty strings while the scale has no constant, and writing them
            // makes the constant.
            Assert.NotNull(scale.CompuConst.Value);
            Assert.Equal("ON", wrapper.TextValue);
            Assert.Equal("SYM_ON", wrapper.Symbol);
            Assert.Equal(new[] { "TextValue", "Symbol" }, changed);
            Assert.False(wrapper.HasError);
        }

        [Fact]
        public void TableScaleMakesItsConstantOnTheFirstNumber()
        {
            var scale = ElementFactory.Create<ICompuScale>();
            var wrapper = new TableScalesElementWrapper { Element = scale };
            // The number reads as null rather than zero while the scale has no constant.
            Assert.Null(wrapper.ConstV);

            wrapper.ConstV = 2.5;

            Assert.Equal(2.5, scale.CompuConst.Value.V.Value);
            Assert.Equal(2.5, wrapper.ConstV);
        }

        [Fact]
        public void BitfieldScaleEditsLabelMaskConstantAndSymbol()
        {
            var scale = ElementFactory.Create<ICompuScale>();
            var wrapper = new BitfieldTextScalesElementWrapper { Element = scale };
            Assert.Equal(string.Empty, wrapper.ShortLabel);
            Assert.Equal(string.Empty, wrapper.CompuConst);
            // Unlike the text cells, an unset mask reads as null.
            Assert.Null(wrapper.Mask);

            wrapper.ShortLabel = "Bit0";
            wrapper.Mask = 1UL;
            wrapper.CompuConst = "Set";
            wrapper.Symbol = "BIT0";

            Assert.Equal("Bit0", scale.ShortLabel.Value);
            Assert.Equal(1UL, wrapper.Mask);
            // The bitfield's constant text lands in the constant's Vt, whereas the table scale's
            // number lands in V.
            Assert.Equal("Set", scale.CompuConst.Value.Vt.Value);
            Assert.Equal("BIT0", wrapper.Symbol);
            Assert.False(wrapper.HasError);
        }

        [Fact]
        public void RejectedSymbolStaysShownWithItsErrorUntilTheOwnerCheckClearsIt()
        {
            // Every call reaches the real scale except TrySetSymbol, which the interceptor answers
            // with a failure.
            var scale = (ICompuScale)new ProxyGenerator().CreateInterfaceProxyWithTarget(
                typeof(ICompuScale), ElementFactory.Create<ICompuScale>(), new RefusingSymbols());
            // The owner check given here passes, so CheckOwnerElement is expected to return true.
            var wrapper = new TextScalesElementWrapper(() => ElementCheckResult.Empty) { Element = scale };

            wrapper.Symbol = "1st";

            // The refused text stays shown with an error instead of being dropped.
            Assert.Equal("1st", wrapper.Symbol);
            Assert.True(wrapper.HasError);

            Assert.True(wrapper.CheckOwnerElement());

            Assert.False(wrapper.HasError);
            // Once the error is cleared, the cell shows the model's symbol again, which is empty
            // because the refused value never reached it.
            Assert.Equal(string.Empty, wrapper.Symbol);
        }

        /// <summary>A scale whose model refuses every symbol, as the host refuses one that is no C identifier.</summary>
        private sealed class RefusingSymbols : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                // Matching by method name refuses every overload of TrySetSymbol.
                if (invocation.Method.Name == nameof(ICompuScale.TrySetSymbol))
                {
                    invocation.ReturnValue = ElementCheckResult.Fail("The symbol is no C identifier.");
                    return;
                }

                invocation.Proceed();
            }
        }
    }
}
