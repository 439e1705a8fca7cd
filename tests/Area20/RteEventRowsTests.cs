using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Area20
{
    public class RteEventRowsTests
    {
        [Fact]
        public void EventRowNamesTheStartedRunnableThenEachRunnableWaitingOnTheEvent()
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

            Assert.Equal("Init, Main (WaitForInit)", new RteEventWrapper { Element = rteEvent }.StartOnEventRef);
        }
    }
}
