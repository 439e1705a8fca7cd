/*
 * Exercises the view model that configures an NvBlock service dependency. It covers the
 * configuration-type flags, the warning shown while no type is chosen, the command that adds a
 * port for the NvMAdmin blueprint interface, and the grid of NvData ports. Each test wraps a
 * service dependency in a new NvBlockConfigurationViewModel and calls CheckConfigType before it
 * reads the type flags or the warning. Refresh is called after the dependency's port assignments
 * change, to update the grid. The chosen type ends up in the dependency, so a second view model
 * over the same dependency sees it.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehaviorElements
{
    public class NvBlockConfigurationTests
    {
        [Fact]
        public void UndefinedUseCaseAsksForAConfigurationType()
        {
            // A fresh dependency has no use case set, which the view model reports as a missing
            // configuration type.
            var configuration = new NvBlockConfigurationViewModel(ElementFactory.Create<ISwcServiceDependency>(), null);

            // Evaluates the dependency's use case into the type flags and the warning flag checked
            // below.
            configuration.CheckConfigType();

            Assert.True(configuration.ShowConfigurationTypeWarningMessage);
            Assert.False(configuration.IsConfigTypeMirrorIf);
        }

        [Fact]
        public void AChosenNvBlockUseCaseClearsTheWarningAndIsKeptByTheDependency()
        {
            var dependency = ElementFactory.Create<ISwcServiceDependency>();
            var configuration = new NvBlockConfigurationViewModel(dependency, null);
            configuration.CheckConfigType();

            // This choice reads the use case back from the dependency at once.
            configuration.IsConfigTypeProvidedSwc = true;
            Assert.True(configuration.IsConfigTypeProvidedSwc);
            Assert.False(configuration.ShowConfigurationTypeWarningMessage);

            // Choosing temporary RAM replaces the earlier provided-SWC choice rather than adding a
            // second type, as the assertion after the unrelated MirrorIf untick shows.
            configuration.IsConfigTypeTemporaryRam = true;
            // Unticking another type's option changes nothing.
            configuration.IsConfigTypeMirrorIf = false;
            Assert.False(configuration.IsConfigTypeProvidedSwc);
            // A new view model over the same dependency recovers the choice, which shows it was
            // written to the dependency and not just held by the first view model; no repair
            // message is raised for it.
            var reopened = new NvBlockConfigurationViewModel(dependency, null);
            reopened.CheckConfigType();
            Assert.True(reopened.IsConfigTypeTemporaryRam);
            Assert.False(reopened.IsConfigTypeProvidedSwc);
            Assert.False(reopened.ShowRepairMessage);
        }

        /// <summary>The package AUTOSAR_NvM/ClientServerInterfaces below <paramref name="root"/>, where the blueprint interfaces lie.</summary>
        private static IARPackage BlueprintPackage(IAutosar root)
        {
            IARPackage nvm = root.ArPackages.AddNew();
            nvm.ShortName.Set("AUTOSAR_NvM");
            IARPackage interfaces = nvm.ArPackages.AddNew();
            interfaces.ShortName.Set("ClientServerInterfaces");
            return interfaces;
        }

        [Fact]
        public void AddAdminCommandAddsARequiredPortOfTheBlueprintInterface()
        {
            var root = ElementFactory.Create<IAutosar>();
            IARPackage interfaces = BlueprintPackage(root);
            // The admin interface is placed in the blueprint package, where the command is
            // expected to find an interface named NvMAdmin.
            var admin = ElementFactory.CreateOwned<IClientServerInterface>(interfaces);
            admin.ShortName.Set("NvMAdmin");
            interfaces.Elements.Add(admin);
            var component = ElementFactory.CreateOwned<IAtomicSwComponentType>(root.ArPackages.AddNew());
            // The dependency sits in an internal behavior of the component, so the new port can be
            // added to that component's ports.
            ISwcServiceDependency dependency = component.InternalBehaviors.AddNew().ServiceDependencys.AddNew();
            Host.Start();

            var configuration = new NvBlockConfigurationViewModel(dependency, null);
            // Executing the command creates a required port, points it at the admin interface and
            // assigns it to the dependency under the role NvMAdmin.
            configuration.CmdAddAdminInterface.Execute(null);

            IPortPrototype port = Assert.IsAssignableFrom<IRPortPrototype>(Assert.Single(component.Ports));
            Assert.Same(admin, port.GetInterface());
            Assert.Same(port, Assert.Single(dependency.AssignedPorts, assignment => assignment.Role.Value == "NvMAdmin").PortPrototypeRef.Value);
            // The admin text shows two names separated by a colon, and here both are NvMAdmin.
            Assert.Equal("NvMAdmin: NvMAdmin", configuration.AdminInterface);
            // With an admin port already assigned the command is disabled, so a second one cannot
            // be added.
            Assert.False(configuration.CmdAddAdminInterface.CanExecute(null));
        }

        [Fact]
        public void RefreshShowsTheDependencysNvDataPortsInTheShownGrid()
        {
            ISwcServiceDependency dependency = ElementFactory.Create<ISwcServiceDependency>();
            var port = ElementFactory.Create<IRPortPrototype>();
            port.ShortName.Set("NvData");
            var configuration = new NvBlockConfigurationViewModel(dependency, null);
            Assert.Empty(configuration.NvDataPortWrapperGcVm);

            // The port is assigned under the role NvDataPort, which is the role the grid lists.
            IRoleBasedPortAssignment assignment = dependency.AssignedPorts.AddNew();
            assignment.Role.Set("NvDataPort");
            assignment.PortPrototypeRef.Set(port);
            // Refresh rebuilds the grid from the dependency's current assignments.
            configuration.Refresh();

            Assert.Equal("NvData", Assert.Single(configuration.NvDataPortWrapperGcVm).ShortName);
        }
    }
}
