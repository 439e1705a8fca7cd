using torneTec.SystemDesk.DomainDialogs.SoftwareSystems;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.DataConstraints
{
    public class DataConstrRuleWrapperTests
    {
        [Fact]
        public void ShowsTheLevelAndEmptyCellsForMissingLimits()
        {
            var rule = ElementFactory.Create<IDataConstrRule>();
            rule.ConstrLevel.Set(2);

            var wrapper = new DataConstrRuleWrapper { Element = rule };

            Assert.Equal(2, wrapper.ConstrLevel);
            Assert.Equal(string.Empty, wrapper.InternalConstr);
            Assert.Equal(string.Empty, wrapper.PhysConstrs);
        }
    }
}
