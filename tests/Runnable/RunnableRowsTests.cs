/*
 * Tests two runnable grid rows: OperationWrapper for asynchronous server call points and their
 * result points, and ArgumentWrapper for runnable arguments. The call row and the result row see
 * each other through the result point's reference to the call point, and each names the other's
 * runnable in its text. The result row is read-only and cannot be deleted while that reference
 * exists. The argument row fills its type and name from the ArgumentInformation pair assigned to
 * it.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Runnable
{
    public class RunnableRowsTests
    {
        [Fact]
        public void ServerCallRowsNameTheRunnablesOfForeignCallAndResultPoints()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            var caller = behavior.Runnables.AddNew();
            caller.ShortName.Set("Caller");
            var waiter = behavior.Runnables.AddNew();
            waiter.ShortName.Set("Waiter");
            var callPoint = caller.ServerCallPoints.AddNewAsynchronousServerCallPoint();
            callPoint.ShortName.Set("Call");
            var resultPoint = waiter.AsynchronousServerCallResultPoints.AddNew();
            resultPoint.ShortName.Set("Result");
            // This reference links the call point and the result point across the two runnables.
            resultPoint.AsynchronousServerCallPointRef.Set((IAsynchronousServerCallPoint)callPoint);

            var callRow = new OperationWrapper { Element = callPoint };
            // The result row gets the result point both as its element and through
            // AsynchronousServerCallResultPoint.
            var resultRow = new OperationWrapper { AsynchronousServerCallResultPoint = resultPoint, Element = resultPoint };

            Assert.Equal("Call", callRow.ShortName);
            // The call row finds its result point through the reference and prefixes it with that
            // point's runnable, giving Waiter.Result.
            Assert.Equal("Waiter.Result", callRow.ResultPoint);
            Assert.Same(resultPoint, callRow.GetResultPointForProperties());
            Assert.True(callRow.CanDelete);
            Assert.False(callRow.IsReadOnly);

            // In turn the result row shows the call point prefixed with the caller's runnable,
            // giving Caller.Call.
            Assert.Equal("Caller.Call", resultRow.ShortName);
            Assert.Equal("Result", resultRow.ResultPoint);
            Assert.Same(callPoint, resultRow.GetCallPointForProperties());
            // A result row bound to a call point is read-only and cannot be deleted; clearing the
            // reference below makes it deletable.
            Assert.False(resultRow.CanDelete);
            Assert.True(resultRow.IsReadOnly);

            resultPoint.AsynchronousServerCallPointRef.Clear();
            Assert.True(resultRow.CanDelete);
        }

        [Fact]
        public void ArgumentRowShowsQuestionMarksUntilItsSignatureIsKnown()
        {
            var argument = ElementFactory.Create<IRunnableEntityArgument>();
            var row = new ArgumentWrapper { Element = argument };
            // Before any signature information is assigned, the type and the name show a question
            // mark and the symbol is empty.
            Assert.Equal("?", row.DataType);
            Assert.Equal("?", row.ArgumentName);
            Assert.Equal(string.Empty, row.Symbol);

            var type = ElementFactory.Create<IAutosarDataType>();
            type.ShortName.Set("uint8");
            var prototype = ElementFactory.Create<IArgumentDataPrototype>();
            prototype.ShortName.Set("value");
            row.ArgumentInformation = new KeyValuePair<IAutosarDataType, IARObject>(type, prototype);
            // Setting Symbol on the row writes through to the argument's Symbol.
            row.Symbol = "arg0";

            Assert.Equal("uint8", row.DataType);
            Assert.Equal("value", row.ArgumentName);
            Assert.Equal("arg0", argument.Symbol.Value);

            // With a variable prototype instead of an argument prototype as the value, the name
            // becomes empty.
            row.ArgumentInformation = new KeyValuePair<IAutosarDataType, IARObject>(type, ElementFactory.Create<IVariableDataPrototype>());
            Assert.Equal(string.Empty, row.ArgumentName);
        }
    }
}
