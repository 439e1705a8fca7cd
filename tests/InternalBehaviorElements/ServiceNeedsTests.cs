using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehaviorElements
{
    public class ServiceNeedsTests
    {
        [Fact]
        public void AChosenNvBlockUseCaseIsKeptByTheDependency()
        {
            var dependency = ElementFactory.Create<ISwcServiceDependency>();
            var configuration = new NvBlockConfigurationViewModel(dependency, null);
            configuration.CheckConfigType();

            // This choice reads the use case back from the dependency at once.
            configuration.IsConfigTypeProvidedSwc = true;
            Assert.True(configuration.IsConfigTypeProvidedSwc);
            Assert.False(configuration.ShowConfigurationTypeWarningMessage);

            configuration.IsConfigTypeTemporaryRam = true;
            var reopened = new NvBlockConfigurationViewModel(dependency, null);
            reopened.CheckConfigType();
            Assert.True(reopened.IsConfigTypeTemporaryRam);
            Assert.False(reopened.IsConfigTypeProvidedSwc);
            Assert.False(reopened.ShowRepairMessage);
        }
    }
}
