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

namespace SoftwareSystems.Tests.Area12
{
    public class RunnableDataAccessRowsTests
    {
        private readonly IPortPrototype port = ElementFactory.Create<IPortPrototype>();
        private readonly IVariableDataPrototype data = ElementFactory.Create<IVariableDataPrototype>();

        [Fact]
        public void ReadRowMergesTheKindsOfItsAccessesWithoutTouchingTheRunnable()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var read = AccessTo(runnable.DataReadAccesss);
            var byValue = AccessTo(runnable.DataReceivePointByValues);

            var row = new DataReadAccessWrapper(runnable, read, AccessDirection.ReadAccess.Read);
            row.AddElement(byValue, AccessDirection.ReadAccess.ReceiveByValue);

            Assert.Equal(AccessDirection.ReadAccess.ReadReceiveByValue, row.SelectedReadAccess);
            Assert.Equal("Read, Receive by value", row.AccessOrDirection.SelectedItem.ToString());
            Assert.Equal(new[] { read, byValue }, row.Elements);
            Assert.Single(runnable.DataReadAccesss);
            Assert.Single(runnable.DataReceivePointByValues);
            Assert.Throws<ArgumentOutOfRangeException>(() => row.AddElement(read, AccessDirection.ReadAccess.ReadReceiveByArgument));
        }

        [Fact]
        public void PickingAnotherReadKindMovesTheAccessToThatListOfTheRunnable()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var row = new DataReadAccessWrapper(runnable, AccessTo(runnable.DataReadAccesss), AccessDirection.ReadAccess.Read);

            row.AccessOrDirection.SelectedItem = AccessDirection.ReadAccessDict[AccessDirection.ReadAccess.ReceiveByArgument];

            Assert.Empty(runnable.DataReadAccesss);
            var moved = Assert.Single(runnable.DataReceivePointByArguments);
            Assert.Same(port, moved.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value);
            Assert.Same(data, moved.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value);
            Assert.Equal(new[] { moved }, row.Elements);
            Assert.Equal(AccessDirection.ReadAccess.ReceiveByArgument, row.SelectedReadAccess);
        }

        [Fact]
        public void DroppingSendKeepsASendPointThatACompletedEventNamesUnlessTheUserConfirms()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            var runnable = behavior.Runnables.AddNew();
            var row = new DataWriteAccessWrapper(runnable, AccessTo(runnable.DataWriteAccesss), AccessDirection.WriteAccess.Write);
            var sendPoint = AccessTo(runnable.DataSendPoints);
            row.AddElement(sendPoint, AccessDirection.WriteAccess.Send);
            Assert.Equal(AccessDirection.WriteAccess.WriteSend, row.SelectedWriteAccess);
            var completed = ElementFactory.Create<IDataSendCompletedEvent>();
            completed.EventSourceRef.Set(sendPoint);
            behavior.Events.Add(completed);

            row.AccessOrDirection.SelectedItem = AccessDirection.WriteAccessDict[AccessDirection.WriteAccess.Write];

            // The host's warning answers with its default button, not Yes.
            Assert.Equal(new[] { sendPoint }, runnable.DataSendPoints);
            Assert.Single(runnable.DataWriteAccesss);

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
            var row = new ExplicitDataAccessWrapper(runnable, read, AccessDirection.ExplicitAccess.ExplicitRead);

            row.AccessOrDirection.SelectedItem = AccessDirection.ExplicitAccessDict[AccessDirection.ExplicitAccess.ExplicitReadWrite];
            var written = Assert.Single(runnable.WrittenLocalVariables);
            Assert.Same(variable, written.AccessedVariable.Value.LocalVariableRef.Value);
            Assert.Single(runnable.ReadLocalVariables);

            row.AccessOrDirection.SelectedItem = AccessDirection.ExplicitAccessDict[AccessDirection.ExplicitAccess.ExplicitWrite];
            Assert.Empty(runnable.ReadLocalVariables);
            Assert.Equal(new[] { written }, row.Elements);
        }

        [Fact]
        public void QueuedRowsOfferOnlyTheQueuedKind()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();

            var readRow = new QueuedDataReadAccessWrapper(runnable, AccessTo(runnable.DataReceivePointByArguments), AccessDirection.ReadAccess.ReceiveByArgument);
            var writeRow = new QueuedDataWriteAccessWrapper(runnable, AccessTo(runnable.DataSendPoints), AccessDirection.WriteAccess.Send);

            Assert.Equal(new[] { "Receive by argument" }, readRow.AccessOrDirection.Items.Select(item => item.ToString()));
            Assert.Equal(AccessDirection.ReadAccess.ReceiveByArgument, readRow.SelectedReadAccess);
            Assert.Equal(new[] { "Send" }, writeRow.AccessOrDirection.Items.Select(item => item.ToString()));
            Assert.Equal(AccessDirection.WriteAccess.Send, writeRow.SelectedWriteAccess);
        }

        [Fact]
        public void UpdateAccessPointsKeepsTheCheckedPairsDeletesTheRestAndAddsTheNewOnes()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            var kept = AccessTo(runnable.DataReadAccesss);
            var other = runnable.DataReadAccesss.AddNew();
            other.AccessedVariable.SetNew().AutosarVariableIref.SetNew().PortPrototypeRef.Set(ElementFactory.Create<IPortPrototype>());
            runnable.DataReadAccesss.AddNew();
            var newPort = ElementFactory.Create<IPortPrototype>();
            var newData = ElementFactory.Create<IVariableDataPrototype>();

            SelectionProbe.Update(new[] { Pair(port, data), Pair(newPort, newData) }, runnable.DataReadAccesss);

            Assert.Equal(2, runnable.DataReadAccesss.Count);
            Assert.Same(kept, runnable.DataReadAccesss[0]);
            var added = runnable.DataReadAccesss[1].AccessedVariable.Value.AutosarVariableIref.Value;
            Assert.Same(newPort, added.PortPrototypeRef.Value);
            Assert.Same(newData, added.TargetDataPrototypeRef.Value);
        }

        private IVariableAccess AccessTo(ICreateableListDescriptor<IVariableAccess> accesses)
        {
            var access = accesses.AddNew();
            var instanceRef = access.AccessedVariable.SetNew().AutosarVariableIref.SetNew();
            instanceRef.PortPrototypeRef.Set(port);
            instanceRef.TargetDataPrototypeRef.Set(data);
            return access;
        }

        private static System.Collections.Generic.KeyValuePair<IPortPrototype, torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IARObject> Pair(IPortPrototype port, IVariableDataPrototype data)
        {
            return new System.Collections.Generic.KeyValuePair<IPortPrototype, torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IARObject>(port, data);
        }

        private sealed class SelectionProbe : DataReadWriteSelectionViewModel
        {
            private SelectionProbe()
                : base(null, null, null)
            {
            }

            public static void Update(
                System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<IPortPrototype, torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IARObject>> pairs,
                ICreateableListDescriptor<IVariableAccess> accesses)
            {
                UpdateAccessPoints(pairs.ToList(), accesses);
            }
        }
    }
}
