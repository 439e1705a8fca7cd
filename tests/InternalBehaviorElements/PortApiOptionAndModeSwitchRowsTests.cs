using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehaviorElements
{
    public class PortApiOptionAndModeSwitchRowsTests
    {
        private static readonly IPropertyViewModel Dialog = ElementFactory.Create<IPropertyViewModel>();

        [Fact]
        public void APortApiOptionRowShowsTheArgumentValueEnteredInItsValueDialog()
        {
            var option = ElementFactory.Create<IPortAPIOption>();
            IPortDefinedArgumentValue argument = option.PortArgValues.AddNew();
            option.PortArgValues.AddNew();
            var type = ElementFactory.Create<IImplementationDataType>();
            type.Category.Set("VALUE");
            argument.ValueTypeTref.Set(type);

            argument.GetValueProxy().TryCreateForDataType(argument.ValueTypeTref.Value);
            new ValueSpecificationElementWrapper(argument.GetValueProxy(), Dialog).Scalar = "3";

            Assert.Equal("3, ?", new PortApiOptionWrapper { Element = option }.PortArgValues);
        }

        [Fact]
        public void AModeSwitchEventRowShowsItsActivationAndTheModeItWaitsFor()
        {
            var modeSwitch = ElementFactory.Create<ISwcModeSwitchEvent>();
            var modeIref = modeSwitch.ModeIrefs.AddNew();
            var port = ElementFactory.Create<IContextPortRef>();
            port.ShortName.Set("Mgr");
            var group = ElementFactory.Create<IModeDeclarationGroupPrototype>();
            group.ShortName.Set("Power");
            var mode = ElementFactory.Create<IModeDeclaration>();
            mode.ShortName.Set("On");
            modeIref.ContextPortRef.Set(port);
            modeIref.ContextModeDeclarationGroupPrototypeRef.Set(group);
            modeIref.TargetModeDeclarationRef.Set(mode);

            Assert.Equal("On ENTRY of Mgr.Power.On", new RteEventWrapper { Element = modeSwitch }.ActivationInfo);
        }
    }
}
