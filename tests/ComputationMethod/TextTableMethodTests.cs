using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CompuMethods;
using Xunit;

namespace SoftwareSystems.Tests.ComputationMethod
{
    public class TextTableMethodTests
    {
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
    }
}
