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

        [Fact]
        public void ActionlessGridAddsOneElementThroughItsDelegateWhateverTheParameter()
        {
            var scales = new List<ICompuScale>();
            var grid = new ActionlessGridCollectionViewModel<ICompuScale, TableScalesElementWrapper>(
                scales, () => { var scale = ElementFactory.Create<ICompuScale>(); scales.Add(scale); return scale; }, scale => scales.Remove(scale));

            grid.NewCommand.Execute("ignored");

            Assert.Same(scales.Single(), grid.Single().Element);
        }

        [Fact]
        public void ActionlessMultiGridAddsTheKindNamedByTheParameterElseTheSelectedKindElseNothing()
        {
            var added = new List<string>();
            var grid = new ActionlessMultiGridCollectionViewModel<ICompuScale, TableScalesElementWrapper>(
                new List<ICompuScale>(),
                new Dictionary<string, ActionlessMultiGridCollectionViewModel<ICompuScale, TableScalesElementWrapper>.AddNewElement>
                {
                    { "Text", type => { added.Add(type); return ElementFactory.Create<ICompuScale>(); } },
                    { "Table", type => { added.Add(type); return ElementFactory.Create<ICompuScale>(); } }
                },
                scale => true);

            grid.NewCommand.Execute(null);
            Assert.Empty(added);

            grid.SelectedNewType = "Table";
            grid.NewCommand.Execute("Text");
            grid.NewCommand.Execute(null);

            Assert.Equal(new[] { "Text", "Table" }, added);
            Assert.Equal(2, grid.Count);
        }
    }
}
