using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.ComputationMethod
{
    public class ScaleGridTests
    {
        [Fact]
        public void OwnerCheckingGridMakesRowsOfItsWrapperTypeThatCheckTheOwnerThroughIt()
        {
            var scales = new List<ICompuScale> { ElementFactory.Create<ICompuScale>() };
            int checks = 0;
            var textGrid = new OwnerCheckingGridCollectionViewModel<ICompuScale, TextScalesElementWrapper>(
                scales, scale => true, all => true, () => null, () => { checks++; return ElementCheckResult.Fail("empty"); });
            var bitfieldGrid = new OwnerCheckingGridCollectionViewModel<ICompuScale, BitfieldTextScalesElementWrapper>(
                scales, scale => true, all => true, () => null, () => ElementCheckResult.Empty);

            TextScalesElementWrapper row = Assert.Single(textGrid);
            Assert.Same(scales[0], row.Element);
            Assert.False(row.CheckOwnerElement());
            Assert.Equal(1, checks);
            Assert.IsType<BitfieldTextScalesElementWrapper>(Assert.Single(bitfieldGrid));
        }
    }
}
