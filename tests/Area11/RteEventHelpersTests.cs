using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.RteEvents;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Area11
{
    public class RteEventHelpersTests
    {
        [Fact]
        public void ModeDisablingRowShowsEmptyTextsUntilTheReferenceIsSet()
        {
            var modeIref = ElementFactory.Create<IRModeInAtomicSwcInstanceRef>();
            var wrapper = new RModeInAtomicSwcInstanceRefWrapper { Element = modeIref };
            Assert.Equal(string.Empty, wrapper.ModeDeclaration);
            Assert.Equal(string.Empty, wrapper.Port);
            Assert.Equal(string.Empty, wrapper.Interface);
            Assert.Equal(string.Empty, wrapper.ModeDeclarationGroup);

            var mode = ElementFactory.Create<IModeDeclaration>();
            mode.ShortName.Set("On");
            var port = ElementFactory.Create<IRPortPrototype>();
            port.ShortName.Set("ModePort");
            var modeInterface = ElementFactory.Create<IModeSwitchInterface>();
            modeInterface.ShortName.Set("PowerModes");
            port.RequiredInterfaceTref.Set(modeInterface);
            var group = ElementFactory.Create<IModeDeclarationGroupPrototype>();
            group.ShortName.Set("Power");
            modeIref.TargetModeDeclarationRef.Set(mode);
            modeIref.ContextPortRef.Set(port);
            modeIref.ContextModeDeclarationGroupPrototypeRef.Set(group);

            Assert.Equal("On", wrapper.ModeDeclaration);
            Assert.Equal("ModePort", wrapper.Port);
            Assert.Equal("PowerModes", wrapper.Interface);
            Assert.Equal("Power", wrapper.ModeDeclarationGroup);
        }

        [Fact]
        public void ModeSelectionsMatchOnModeAndPortTogether()
        {
            var mode = ElementFactory.Create<IModeDeclaration>();
            var port = ElementFactory.Create<IAbstractRequiredPortPrototype>();
            var otherPort = ElementFactory.Create<IAbstractRequiredPortPrototype>();
            var selections = new ModeIrefSelections();
            selections.CreateAdd(mode, port, true);

            Assert.True(selections.ContainsModeDeclaration(mode, port));
            Assert.False(selections.ContainsModeDeclaration(mode, otherPort));
            Assert.False(selections.ContainsModeDeclaration(ElementFactory.Create<IModeDeclaration>(), port));
            Assert.Null(selections[mode, null]);
        }
    }
}
