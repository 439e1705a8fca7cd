using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Area11
{
    public class NvBlockConfigurationTests
    {
        [Fact]
        public void UndefinedUseCaseAsksForAConfigurationType()
        {
            var configuration = new NvBlockConfigurationViewModel(ElementFactory.Create<ISwcServiceDependency>(), null);

            configuration.CheckConfigType();

            Assert.True(configuration.ShowConfigurationTypeWarningMessage);
            Assert.False(configuration.IsConfigTypeMirrorIf);
        }

        [Fact]
        public void ChoosingAConfigurationTypeSelectsOnlyItAndClearsTheWarning()
        {
            var configuration = new NvBlockConfigurationViewModel(ElementFactory.Create<ISwcServiceDependency>(), null);
            configuration.CheckConfigType();

            configuration.IsConfigTypePermanentRam = true;
            configuration.IsConfigTypeMirrorIf = false;

            Assert.True(configuration.IsConfigTypePermanentRam);
            Assert.False(configuration.IsConfigTypeMirrorIf);
            Assert.False(configuration.IsConfigTypeTemporaryRam);
            Assert.False(configuration.ShowConfigurationTypeWarningMessage);
        }

        [Fact]
        public void BlueprintPackageIsFoundByItsPathFromTheRoot()
        {
            var root = ElementFactory.Create<IAutosar>();
            IARPackage nvm = root.ArPackages.AddNew();
            nvm.ShortName.Set("AUTOSAR_NvM");
            IARPackage interfaces = nvm.ArPackages.AddNew();
            interfaces.ShortName.Set("ClientServerInterfaces");

            Assert.Same(interfaces, NvBlockConfigurationViewModel.GetArPackage(new[] { "AUTOSAR_NvM", "ClientServerInterfaces" }, root));
            Assert.Null(NvBlockConfigurationViewModel.GetArPackage(new[] { "AUTOSAR_NvM", "Other" }, root));
            Assert.Null(NvBlockConfigurationViewModel.GetInterfaceFromPackage("NvMMirror", new[] { "AUTOSAR_Other" }, root));
        }

        [Fact]
        public void PortIsNamedWithoutInterfaceWhenItHasNone()
        {
            var port = ElementFactory.Create<IPortPrototype>();
            port.ShortName.Set("NvMMirror");

            Assert.Equal("NvMMirror", NvBlockConfigurationViewModel.CreatePortInterfaceName(port));
            Assert.Equal(string.Empty, NvBlockConfigurationViewModel.CreatePortInterfaceName(null));
        }
    }
}
