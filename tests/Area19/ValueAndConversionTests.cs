using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomViewModels;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CompuMethods;
using Xunit;

namespace SoftwareSystems.Tests.Area19
{
    public class ValueAndConversionTests
    {
        private static readonly IPropertyViewModel Dialog = ElementFactory.Create<IPropertyViewModel>();

        private static IApplicationPrimitiveDataType Primitive(string category)
        {
            var type = ElementFactory.Create<IApplicationPrimitiveDataType>();
            type.Category.Set(category);
            return type;
        }

        [Fact]
        public void AConstantMadeForARecordTypeShowsOneLabelledRowPerElementAndKeepsWhatIsTyped()
        {
            var record = ElementFactory.Create<IApplicationRecordDataType>();
            foreach (var (name, category) in new[] { ("speed", "VALUE"), ("unit", "STRING") })
            {
                IApplicationRecordElement element = record.Elements.AddNew();
                element.ShortName.Set(name);
                element.TypeTref.Set(Primitive(category));
            }

            var constant = ElementFactory.Create<IConstantSpecification>();
            Assert.True(constant.GetValueSpecProxy().TryCreateForDataType(record));
            var root = new ValueSpecificationElementWrapper(constant.GetValueSpecProxy().ResolveReference(), Dialog);

            Assert.Equal(new[] { "speed", "unit" }, root.SubElements.Select(row => row.ShortLabel));
            Assert.True(root.IsScalarReadOnly);
            root.ShortLabel = "Start";
            root.SubElements[0].Scalar = "2.5";
            root.SubElements[1].Scalar = "km/h";
            root.SubElements[0].Scalar = "fast";

            Assert.True(root.SubElements[0].HasError);
            Assert.Equal("Start", constant.ValueSpec.Value.ShortLabel.Value);
            Assert.Equal("{2.5, km/h}", constant.ValueSpec.Value.ReadableString());
        }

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
        public void ATextTableMethodGetsItsStructureOnCreateAndTheScaleGridAddsAndEditsItsScales()
        {
            var method = ElementFactory.Create<ICompuMethod>();
            method.Category.Set("TEXTTABLE");
            Assert.True(method.CompuInternalToPhysProxy.IsEmpty());
            Assert.Null(method.CompuPhysToInternal.Value);

            method.CompuInternalToPhysProxy.TrySetNew();
            var texts = (ITexttableConversion)method.CompuInternalToPhysProxy;
            var grid = new OwnerCheckingGridCollectionViewModel<ICompuScale, TextScalesElementWrapper>(
                texts.Scales, scale => { texts.DeleteScale(scale); return true; }, scales => false, () => texts.AddNewTextScale(), texts.CheckStructure);
            grid.NewCommand.Execute(null);
            TextScalesElementWrapper row = grid.Single();
            row.TextValue = "ON";
            row.LowerLimit = "1";

            ICompuScale scale = method.CompuInternalToPhys.Value.CompuScales.Single();
            Assert.Equal("ON", scale.CompuConst.Value.Vt.Value);
            Assert.Equal("1", row.LowerLimit);
            Assert.False(row.HasError);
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
