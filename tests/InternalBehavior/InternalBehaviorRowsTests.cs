/*
 * Checks the row wrappers shown in the internal behavior grids. Each test builds a small model
 * through ElementFactory and wraps an element, either by setting Element or through a constructor.
 * It then checks the text the row derives from related elements, such as the events that start a
 * runnable, the modes that disable an event or the interface behind a port. Some tests also write
 * through the row and check the model, and one checks that change notification stops after
 * Dispose.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.SystemConditions;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.IncludedDataTypeSetSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehavior
{
    public class InternalBehaviorRowsTests
    {
        [Fact]
        public void RunnableRowListsTheEventsOfItsBehaviorThatStartIt()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            IRunnableEntity runnable = behavior.Runnables.AddNew();
            IRunnableEntity other = behavior.Runnables.AddNew();
            // Two of the three events start the runnable and one starts the other runnable, which
            // must not appear in its row.
            foreach (var (name, started) in new[] { ("Cyclic", runnable), ("Init", other), ("OnData", runnable) })
            {
                IRTEEvent rteEvent = behavior.Events.AddNew();
                rteEvent.ShortName.Set(name);
                rteEvent.StartOnEventRef.Set(started);
            }

            // Names are joined in event order with a comma and a space.
            Assert.Equal("Cyclic, OnData", new RunnableWrap { Element = runnable }.StartOnEventRef);
            // A runnable that no event starts gives an empty string.
            Assert.Equal(string.Empty, new RunnableWrap { Element = behavior.Runnables.AddNew() }.StartOnEventRef);
        }

        [Fact]
        public void EventRowNamesTheStartedRunnableUntilItIsDeletedThenEachRunnableWaitingOnTheEvent()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            IRTEEvent rteEvent = behavior.Events.AddNew();
            IRunnableEntity started = behavior.Runnables.AddNew();
            started.ShortName.Set("Init");
            rteEvent.StartOnEventRef.Set(started);
            IRunnableEntity waiting = behavior.Runnables.AddNew();
            waiting.ShortName.Set("Main");
            IWaitPoint waitPoint = waiting.WaitPoints.AddNew();
            waitPoint.ShortName.Set("WaitForInit");
            waitPoint.TriggerRef.Set(rteEvent);
            // A second wait point is triggered by another event, so it must not show in this row.
            waiting.WaitPoints.AddNew().TriggerRef.Set(behavior.Events.AddNew());

            var row = new RteEventWrapper { Element = rteEvent };
            // The started runnable comes first, then each waiting runnable with its wait point's
            // name in parentheses.
            Assert.Equal("Init, Main (WaitForInit)", row.StartOnEventRef);

            started.Delete();
            // After the started runnable is deleted, only the wait point entry remains.
            Assert.Equal("Main (WaitForInit)", row.StartOnEventRef);
        }

        [Fact]
        public void RteEventRowShowsAtMostTenDisablingModesThenAnEllipsis()
        {
            var rteEvent = ElementFactory.Create<IRTEEvent>();
            // The first mode reference has no target mode and adds nothing, so the text starts at
            // M1.
            rteEvent.DisabledModeIrefs.AddNew();
            for (int index = 1; index <= 10; index++)
            {
                var mode = ElementFactory.Create<IModeDeclaration>();
                mode.ShortName.Set("M" + index);
                rteEvent.DisabledModeIrefs.AddNew().TargetModeDeclarationRef.Set(mode);
            }

            var wrapper = new RteEventWrapper { Element = rteEvent };
            // Ten named modes fit in full.
            Assert.Equal("M1, M2, M3, M4, M5, M6, M7, M8, M9, M10", wrapper.DisabledModeIrefs);

            var eleventh = ElementFactory.Create<IModeDeclaration>();
            eleventh.ShortName.Set("M11");
            rteEvent.DisabledModeIrefs.AddNew().TargetModeDeclarationRef.Set(eleventh);
            // An eleventh mode is cut off, and a trailing ellipsis follows the first ten.
            Assert.Equal("M1, M2, M3, M4, M5, M6, M7, M8, M9, M10, ...", wrapper.DisabledModeIrefs);
        }

        [Fact]
        public void IncludedDataTypeSetRowFollowsItsDataTypesUntilDisposed()
        {
            var set = ElementFactory.Create<IIncludedDataTypeSet>();
            var wrapper = new IncludedDataTypeSetWrap { Element = set };
            var changed = new List<string>();
            wrapper.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            wrapper.RemoveAndAddAdditionalEventHandler();
            // Calling it twice must not double the handler: each data type added later yields one
            // change, two in all.
            wrapper.RemoveAndAddAdditionalEventHandler();
            // A set with no literal prefix shows an empty string.
            Assert.Equal(string.Empty, wrapper.LiteralPrefix);

            foreach (string name in new[] { "UInt8", "Boolean" })
            {
                var dataType = ElementFactory.Create<IDataTypeRefs>();
                dataType.ShortName.Set(name);
                set.DataTypeRefs.Add(dataType);
            }

            Assert.Equal("UInt8, Boolean", wrapper.DataTypes);
            Assert.Equal(new[] { "DataTypes", "DataTypes" }, changed);

            wrapper.Dispose();
            set.DataTypeRefs.RemoveAt(0);
            // After Dispose a change to the set raises no more notifications, so the count stays
            // at two.
            Assert.Equal(2, changed.Count);
        }

        [Fact]
        public void RoleBasedDataRowShowsOnlyTheFirstReferenceThatIsSet()
        {
            var assignment = ElementFactory.Create<IRoleBasedDataAssignment>();
            var memory = ElementFactory.Create<IPerInstanceMemory>();
            memory.ShortName.Set("Pim");
            assignment.UsedPimRef.Set(memory);
            var wrapper = new RoleBasedDataAssignmentWrapper { Element = assignment };
            Assert.Equal("Pim", wrapper.UsedElement);
            // An unset role shows as an empty string.
            Assert.Equal(string.Empty, wrapper.Role);

            // A data element reference that reaches no variable hides the memory behind it.
            assignment.UsedDataElement.SetNew();
            Assert.Equal(string.Empty, wrapper.UsedElement);
        }

        [Fact]
        public void RoleBasedPortRowShowsTheInterfaceOfAProvidedOrRequiredPort()
        {
            var assignment = ElementFactory.Create<IRoleBasedPortAssignment>();
            var wrapper = new RoleBasedPortAssignmentWrapper { Element = assignment };
            // Without a port both columns are empty.
            Assert.Equal(string.Empty, wrapper.Port);
            Assert.Equal(string.Empty, wrapper.Interface);

            var portInterface = ElementFactory.Create<IPortInterface>();
            portInterface.ShortName.Set("If");
            var provided = ElementFactory.Create<IPPortPrototype>();
            provided.ShortName.Set("PPort");
            provided.ProvidedInterfaceTref.Set(portInterface);
            assignment.PortPrototypeRef.Set(provided);
            Assert.Equal("PPort", wrapper.Port);
            // A provided port shows the interface from ProvidedInterfaceTref.
            Assert.Equal("If", wrapper.Interface);

            var required = ElementFactory.Create<IRPortPrototype>();
            assignment.PortPrototypeRef.Set(required);
            // A required port without an interface shows nothing until RequiredInterfaceTref is
            // set. The row picks the interface up on the next read.
            Assert.Equal(string.Empty, wrapper.Interface);
            required.RequiredInterfaceTref.Set(portInterface);
            Assert.Equal("If", wrapper.Interface);
        }

        [Fact]
        public void APortApiOptionRowShowsTheArgumentValueEnteredInItsValueDialogAndMarksOneWithout()
        {
            var option = ElementFactory.Create<IPortAPIOption>();
            IPortDefinedArgumentValue argument = option.PortArgValues.AddNew();
            // The second argument gets no value and shows as a question mark.
            option.PortArgValues.AddNew();
            var type = ElementFactory.Create<IImplementationDataType>();
            type.Category.Set("VALUE");
            argument.ValueTypeTref.Set(type);

            // The value is created for the argument's data type, whose category is VALUE, and is
            // then written as a scalar through a value wrapper.
            argument.GetValueProxy().TryCreateForDataType(argument.ValueTypeTref.Value);
            new ValueSpecificationElementWrapper(argument.GetValueProxy(), ElementFactory.Create<IPropertyViewModel>()).Scalar = "3";

            // The row lists each argument's value in order.
            Assert.Equal("3, ?", new PortApiOptionWrapper { Element = option }.PortArgValues);
        }

        [Fact]
        public void SwitchingAnAreasUsageMovesItBetweenTheRunnablesListsAndTheAreaNamesItsRunnables()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            var area = behavior.ExclusiveAreas.AddNew();
            IRunnableEntity entering = behavior.Runnables.AddNew();
            entering.ShortName.Set("R1");
            entering.CanEnters.Add(area);
            IRunnableEntity inside = behavior.Runnables.AddNew();
            inside.ShortName.Set("R2");
            inside.CanEnters.Add(area);
            // The row describes the second runnable, which uses the area by CanEnter.
            var row = new ExclusiveAreaWrapper(inside, area, ExclusiveAreaUsage.UsageType.CanEnter);

            // Choosing RunsInside moves the area out of CanEnters and into RunsInsides.
            row.UsageViewModel.SelectedItem = ExclusiveAreaUsage.UsageDict[ExclusiveAreaUsage.UsageType.RunsInside];

            Assert.Empty(inside.CanEnters);
            Assert.Equal(new[] { area }, inside.RunsInsides);
            // The area's own row names R1, which can enter it, and R2, which runs inside it.
            Assert.Equal("R1, R2", new ExclusiveAreaWrap { Element = area }.StartOnEventRef);
        }

        [Fact]
        public void SystemConditionRowWritesTheTypedAccessIntoItsConditionOrValueAccess()
        {
            var condition = ElementFactory.Create<IVariationPointProxy>();
            condition.ConditionAccess.SetNew();
            var row = new SystemConditionWrapper { Element = condition };
            row.Access = "true";
            // The second write replaces the first in the condition access.
            row.Access = "false";

            var value = ElementFactory.Create<IVariationPointProxy>();
            value.ValueAccess.Set(ElementFactory.Create<IIntegerValueVariationPoint>());
            new SystemConditionWrapper { Element = value }.Access = "0x1F";

            Assert.Equal("false", row.Access);
            // The value access keeps the hex text exactly as written.
            Assert.Equal("0x1F", value.ValueAccess.Value.MixedContent.ConcateToString());
        }
    }
}
