/*
 * Checks that a TriggerWrapper turns changes of its trigger's period into
 * PropertyChanged("TriggerPeriod") and stops reporting them after Dispose.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.AsamHdo
{
    public class TriggerWrapperTests
    {
        [Fact]
        public void ReportsAPeriodChangeUntilDisposed()
        {
            var trigger = ElementFactory.Create<ITrigger>();
            IMultidimensionalTime period = trigger.TriggerPeriod.SetNew();
            var wrapper = new TriggerWrapper { Element = trigger };
            var changed = new List<string>();
            wrapper.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            period.CseCode.Set(3u);
            period.CseCodeFactor.Set(10);
            // Three sets must give exactly three events, so re-registering the handler here must
            // not leave it attached twice; a doubled handler would add a fourth entry.
            wrapper.RemoveAndAddAdditionalEventHandler();
            period.CseCode.Set(4u);
            Assert.Equal(new[] { "TriggerPeriod", "TriggerPeriod", "TriggerPeriod" }, changed);

            // After Dispose, a further change to the period must add no fourth event.
            wrapper.Dispose();
            period.CseCode.Set(5u);
            Assert.Equal(3, changed.Count);
        }
    }
}
