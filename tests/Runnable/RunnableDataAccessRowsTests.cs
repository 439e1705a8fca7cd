/*
 * Tests the runnable grid rows that each bundle one or more data accesses of a runnable under a
 * selectable access kind. A row is created with the runnable, a first access and its kind, and
 * AddElement attaches further accesses. Choosing another kind in AccessOrDirection moves the
 * accesses between the runnable's lists. Every access that AccessTo creates targets the shared
 * port and data fields, so accesses that have been moved can be checked to still point at them.
 * Read, write, explicit, implicit and queued rows are covered.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using Xunit;

namespace SoftwareSystems.Tests.Runnable
{
    public class RunnableDataAccessRowsTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so each test gets its own
        /// port and data prototype.
        /// </summary>
        private readonly IPortPrototype port = ElementFactory.Create<IPortPrototype>();
        private readonly IVariableDataPrototype data = ElementFactory.Create<IVariableDataPrototype>();

        [Fact]
        public void ReadRowMergesTheKindsOfItsAccessesWithoutTouchingTheRunnable()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var read = AccessTo(runnable.DataReadAccesss);
            var byValue = AccessTo(runnable.DataReceivePointByValues);

            var row = new DataReadAccessWrapper(runnable, read, AccessDirection.ReadAccess.Read);
            // Adding a receive-by-value access to a read row merges the two kinds into
            // ReadReceiveByValue, and the display text lists both.
            row.AddElement(byValue, AccessDirection.ReadAccess.ReceiveByValue);

            Assert.Equal(AccessDirection.ReadAccess.ReadReceiveByValue, row.SelectedReadAccess);
            Assert.Equal("Read, Receive by value", row.AccessOrDirection.SelectedItem.ToString());
            Assert.Equal(new[] { read, byValue }, row.Elements);
            // Constructing and extending the row do not add or remove accesses on the runnable.
            Assert.Single(runnable.DataReadAccesss);
            Assert.Single(runnable.DataReceivePointByValues);
            // Passing the combined ReadReceiveByArgument kind to AddElement throws
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => row.AddElement(read, AccessDirection.ReadAccess.ReadReceiveByArgument));
        }

        [Fact]
        public void PickingAnotherReadKindMovesTheAccessToThatListOfTheRunnable()
        {
            port.ShortName.Set("Speed");
            data.ShortName.Set("Value");
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var row = new DataReadAccessWrapper(runnable, AccessTo(runnable.DataReadAccesss), AccessDirection.ReadAccess.Read);
            // The element text is the port name, a dot and the data name.
            Assert.Equal("Speed.Value", row.ElementDisplayText);

            // Selecting a new kind moves the access at once: the read access is removed and a
            // receive point by argument takes its place.
            row.AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[AccessDirection.ReadAccess.ReceiveByArgument];

            Assert.Empty(runnable.DataReadAccesss);
            var moved = Assert.Single(runnable.DataReceivePointByArguments);
            // The moved access is a new object in another list, but it still targets the same port
            // and data element.
            Assert.Same(port, moved.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value);
            Assert.Same(data, moved.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value);
            Assert.Equal(new[] { moved }, row.Elements);
            Assert.Equal(AccessDirection.ReadAccess.ReceiveByArgument, row.SelectedReadAccess);
            // Names joins the port and data names with an underscore, unlike the dotted display
            // text.
            Assert.Equal("Speed_Value", row.Names);
        }

        [Fact]
        public void DroppingSendKeepsASendPointThatACompletedEventNamesUnlessTheUserConfirms()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            var runnable = behavior.Runnables.AddNew();
            var row = new DataWriteAccessWrapper(runnable, AccessTo(runnable.DataWriteAccesss), AccessDirection.WriteAccess.Write);
            var sendPoint = AccessTo(runnable.DataSendPoints);
            row.AddElement(sendPoint, AccessDirection.WriteAccess.Send);
            // Write and send combine into WriteSend, so choosing plain Write below means dropping
            // the send point.
            Assert.Equal(AccessDirection.WriteAccess.WriteSend, row.SelectedWriteAccess);
            var completed = ElementFactory.Create<IDataSendCompletedEvent>();
            completed.EventSourceRef.Set(sendPoint);
            // The completed event names the send point as its source, which is why dropping the
            // point calls for confirmation.
            behavior.Events.Add(completed);

            row.AccessOrDirection.SelectedItem = AccessDirection.WriteAccessDict[AccessDirection.WriteAccess.Write];

            // The host's warning answers with its default button, not Yes.
            Assert.Equal(new[] { sendPoint }, runnable.DataSendPoints);
            Assert.Single(runnable.DataWriteAccesss);

            // Once no event names the send point, switching to Send and then to Write leaves no
            // send point.
            behavior.Events.Remove(completed);
            row.AccessOrDirection.SelectedItem = AccessDirection.WriteAccessDict[AccessDirection.WriteAccess.Send];
            row.AccessOrDirection.SelectedItem = AccessDirection.WriteAccessDict[AccessDirection.WriteAccess.Write];
            Assert.Empty(runnable.DataSendPoints);
        }

        [Fact]
        public void ExplicitRowAddsAndRemovesTheAccessesToItsLocalVariable()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var variable = ElementFactory.Create<IVariableDataPrototype>();
            var read = runnable.ReadLocalVariables.AddNew();
            read.AccessedVariable.SetNew().LocalVariableRef.Set(variable);
            // The explicit row starts from a read of a local variable reference rather than a
            // port.
            var row = new ExplicitDataAccessWrapper(runnable, read, AccessDirection.ExplicitAccess.ExplicitRead);

            // ExplicitReadWrite adds a written access to the same variable next to the read one.
            row.AccessOrDirection.SelectedItem = AccessDirection.ExplicitAccessDict[AccessDirection.ExplicitAccess.ExplicitReadWrite];
            var written = Assert.Single(runnable.WrittenLocalVariables);
            Assert.Same(variable, written.AccessedVariable.Value.LocalVariableRef.Value);
            Assert.Single(runnable.ReadLocalVariables);

            // ExplicitWrite then removes the read access, and the row keeps only the written one.
            row.AccessOrDirection.SelectedItem = AccessDirection.ExplicitAccessDict[AccessDirection.ExplicitAccess.ExplicitWrite];
            Assert.Empty(runnable.ReadLocalVariables);
            Assert.Equal(new[] { written }, row.Elements);
        }

        [Fact]
        public void ImplicitRowShowsItsVariableAndMovesItsAccessFromReadToWritten()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            var runnable = behavior.Runnables.AddNew();
            // The variable is an implicit inter-runnable variable of the behavior, and it has a
            // type so the row can show the type's name.
            IVariableDataPrototype variable = behavior.ImplicitInterRunnableVariables.AddNew();
            variable.ShortName.Set("Counter");
            var type = ElementFactory.Create<IAutosarDataType>();
            type.ShortName.Set("uint8");
            variable.TypeTref.Set(type);
            var read = runnable.ReadLocalVariables.AddNew();
            read.AccessedVariable.SetNew().LocalVariableRef.Set(variable);
            var row = new ImplicitDataAccessWrapper(runnable, read, AccessDirection.ImplicitAccess.ImplicitRead);
            // For a local variable the display text is just the variable name, with no port part.
            Assert.Equal("Counter", row.ElementDisplayText);
            Assert.Equal("uint8", row.DataType);

            // Choosing implicit write moves the access: the read is removed and a written access
            // to the same variable replaces it.
            row.AccessOrDirection.SelectedItem = AccessDirection.ImplicitAccessDict[AccessDirection.ImplicitAccess.ImplicitWrite];

            Assert.Empty(runnable.ReadLocalVariables);
            var written = Assert.Single(runnable.WrittenLocalVariables);
            Assert.Same(variable, written.AccessedVariable.Value.LocalVariableRef.Value);
            Assert.Equal(new[] { written }, row.Elements);
        }

        [Fact]
        public void QueuedRowsOfferOnlyTheQueuedKind()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();

            var readRow = new QueuedDataReadAccessWrapper(runnable, AccessTo(runnable.DataReceivePointByArguments), AccessDirection.ReadAccess.ReceiveByArgument);
            var writeRow = new QueuedDataWriteAccessWrapper(runnable, AccessTo(runnable.DataSendPoints), AccessDirection.WriteAccess.Send);

            // Each queued row offers a single kind, so its item list holds one entry.
            Assert.Equal(new[] { "Receive by argument" }, readRow.AccessOrDirection.Items.Select(item => item.ToString()));
            Assert.Equal(AccessDirection.ReadAccess.ReceiveByArgument, readRow.SelectedReadAccess);
            Assert.Equal(new[] { "Send" }, writeRow.AccessOrDirection.Items.Select(item => item.ToString()));
            Assert.Equal(AccessDirection.WriteAccess.Send, writeRow.SelectedWriteAccess);
        }

        /// <summary>
        /// Adds a new access to the given list and points it, through an instance reference, at the
        /// shared port and data element.
        /// </summary>
        private IVariableAccess AccessTo(ICreateableListDescriptor<IVariableAccess> accesses)
        {
            var access = accesses.AddNew();
            var instanceRef = access.AccessedVariable.SetNew().AutosarVariableIref.SetNew();
            instanceRef.PortPrototypeRef.Set(port);
            instanceRef.TargetDataPrototypeRef.Set(data);
            return access;
        }
    }
}
