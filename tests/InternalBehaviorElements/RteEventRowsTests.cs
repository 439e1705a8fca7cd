using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehaviorElements
{
    public class RteEventRowsTests
    {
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
            waiting.WaitPoints.AddNew().TriggerRef.Set(behavior.Events.AddNew());

            var row = new RteEventWrapper { Element = rteEvent };
            Assert.Equal("Init, Main (WaitForInit)", row.StartOnEventRef);

            started.Delete();
            Assert.Equal("Main (WaitForInit)", row.StartOnEventRef);
        }

        [Fact]
        public void EventRowShowsTheKindOfEvent()
        {
            var timing = ElementFactory.Create<ITimingEvent>();
            Assert.Equal("TimingEvent", new RteEventWrapper { Element = timing }.EventType);
        }
    }
}
