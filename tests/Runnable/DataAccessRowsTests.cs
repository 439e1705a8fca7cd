using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess;
using Xunit;

namespace SoftwareSystems.Tests.Runnable
{
    public class DataAccessRowsTests
    {
        [Fact]
        public void AccessKindTextsMapBackToTheirKinds()
        {
            Assert.All(AccessDirection.ReadAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToReadAccessDict[pair.Value.ToString()]));
            Assert.All(AccessDirection.WriteAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToWriteAccessDict[pair.Value.ToString()]));
            Assert.All(AccessDirection.ExplicitAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToExplicitAccessDict[pair.Value.ToString()]));
            Assert.All(AccessDirection.ImplicitAccessDict, pair => Assert.Equal(pair.Key, AccessDirection.StringToImplicitAccessDict[pair.Value.ToString()]));
        }
    }
}
