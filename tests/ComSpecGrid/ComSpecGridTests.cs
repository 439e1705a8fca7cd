/*
 * Drives ComSpecGridControlViewModel.SetPort with ports built in memory and checks which com spec
 * table flag it raises, which rows Elements1 and Elements2 hold, and how the check-all header of
 * the first table behaves. The two helpers build a named port on a given interface and a
 * client-server interface with named operations; each test then reads the grid's state after
 * SetPort. The second SetPort argument picks the port side: with a client-server interface, true
 * shows server com specs and false shows client ones.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.ComSpecGrid
{
    /// <summary>The communication specification grid: which table a port gets, its rows and the check-all column header.</summary>
    public class ComSpecGridTests
    {
        /// <summary>
        /// Gives the port a short name and hands portInterface to TrySetInterface, which the first
        /// test calls with null.
        /// </summary>
        private static IPortPrototype Port(string name, IPortInterface portInterface)
        {
            var port = ElementFactory.Create<IPortPrototype>();
            port.ShortName.Set(name);
            port.TrySetInterface(portInterface);
            return port;
        }

        private static IClientServerInterface ClientServerInterface(params string[] operations)
        {
            var portInterface = ElementFactory.Create<IClientServerInterface>();
            foreach (string name in operations)
            {
                // Each operation is added first and then named through Last(), so names follow the
                // order given: ("Start", "Stop") yields rows "Start" and "Stop".
                portInterface.Operations.Add(ElementFactory.Create<IClientServerOperation>());
                portInterface.Operations.Last().ShortName.Set(name);
            }

            return portInterface;
        }

        [Fact]
        public void APortWithoutInterfaceShowsTheHintAndNoRows()
        {
            var grid = new ComSpecGridControlViewModel();

            grid.SetPort(Port("P", null), true);

            Assert.True(grid.ShownHint);
            Assert.Empty(grid.Elements1);
            Assert.False(grid.IsSecondTableShown);
            // With no rows, the header reads false rather than the mixed null.
            Assert.False(grid.ComSpecColumnHeader1Checked);
        }

        [Fact]
        public void TheInterfaceKindAndThePortSidePickTheTable()
        {
            var grid = new ComSpecGridControlViewModel();
            IPortPrototype port = Port("P", ClientServerInterface("Start", "Stop"));

            grid.SetPort(port, true);
            Assert.True(grid.ShowServerComSpecs);
            Assert.Equal(new[] { "Start", "Stop" }, grid.Elements1.Select(row => row.InterfaceElement));
            Assert.Equal(Resources.ColumnHeaderOperation, grid.InterfaceElementHeader1);

            grid.SetPort(port, false);
            Assert.True(grid.ShowClientComSpecs);
            Assert.False(grid.ShowServerComSpecs);
            Assert.Equal(2, grid.Elements1.Count);

            var modeSwitchInterface = ElementFactory.Create<IModeSwitchInterface>();
            // A mode switch interface without a mode group gives a table but no rows; once its
            // group is named, a fresh port yields one row with that name.
            grid.SetPort(Port("M", modeSwitchInterface), false);
            Assert.True(grid.ShowModeSwitchReceiverComSpecMode);
            Assert.Empty(grid.Elements1);

            modeSwitchInterface.ModeGroup.SetNew().ShortName.Set("Modes");
            grid.SetPort(Port("M", modeSwitchInterface), false);
            Assert.Equal("Modes", Assert.Single(grid.Elements1).InterfaceElement);
        }

        [Fact]
        public void ARequiredServicePortGetsASecondTableOfMethodGetterAndSetterRows()
        {
            var service = ElementFactory.Create<IServiceInterface>();
            service.Methods.Add(ElementFactory.Create<IClientServerOperation>());
            service.Methods[0].ShortName.Set("Reset");
            var both = ElementFactory.Create<IField>();
            both.ShortName.Set("Speed");
            both.HasGetter.Set(true);
            both.HasSetter.Set(true);
            var none = ElementFactory.Create<IField>();
            none.ShortName.Set("Hidden");
            // The field with getter and setter adds two rows with the suffixes shown below, the
            // field with neither adds none, and the method adds one "(Method)" row.
            service.Fields.Add(both);
            service.Fields.Add(none);
            var grid = new ComSpecGridControlViewModel();

            grid.SetPort(Port("S", service), false);

            Assert.True(grid.IsSecondTableShown);
            Assert.True(grid.ShowAdaptiveClientComSpecMode);
            Assert.Equal(new[] { "Reset (Method)", "Speed (Getter)", "Speed (Setter)" }, grid.Elements2.Select(row => row.InterfaceElement));

            // The same service on the other side drops the second table and switches the first to
            // the queued and field sender mode.
            grid.SetPort(Port("S", service), true);
            Assert.False(grid.IsSecondTableShown);
            Assert.True(grid.ShowAdaptiveQueuedAndFieldSenderComSpecMode);
        }

        [Fact]
        public void OnlyARequiredPersistencyPortHasComSpecs()
        {
            var storage = ElementFactory.Create<IPersistencyKeyValueStorageInterface>();
            storage.DataElements.Add(ElementFactory.Create<IPersistencyDataElement>());
            var grid = new ComSpecGridControlViewModel();

            grid.SetPort(Port("K", storage), false);
            Assert.True(grid.ShowAdaptivePersistencyDataRequiredComSpec);
            Assert.Single(grid.Elements1);

            // On the other side, a persistency interface shows the hint instead of rows.
            grid.SetPort(Port("K", storage), true);
            Assert.True(grid.ShownHint);
        }

        [Fact]
        public void TheColumnHeaderIsCheckedWhenAllRowsHaveAComSpecAndMixedOtherwise()
        {
            IClientServerInterface portInterface = ClientServerInterface("A", "B", "C");
            IPortPrototype port = Port("P", portInterface);
            var grid = new ComSpecGridControlViewModel();
            grid.SetPort(port, true);
            ComSpecRowWrapper first = grid.Elements1[0];

            // One of three rows with a com spec makes the header mixed, which reads as null.
            first.ComSpecExists = true;
            object kept = first.GetComSpec();
            Assert.Null(grid.ComSpecColumnHeader1Checked);

            // A click on a mixed header checks all rows, whatever it asks for; the existing com spec stays.
            grid.ComSpecColumnHeader1Checked = false;
            Assert.True(grid.ComSpecColumnHeader1Checked);
            Assert.Same(kept, first.GetComSpec());

            // From the all-checked state, false clears every row, so no operation keeps a server
            // com spec on the port.
            grid.ComSpecColumnHeader1Checked = false;
            Assert.False(grid.ComSpecColumnHeader1Checked);
            Assert.All(portInterface.Operations, operation => Assert.Null(port.GetServerComSpec(operation)));
        }

        [Fact]
        public void WithSeveralPortsInOneTableTheRowNamesItsPort()
        {
            // DisplayPortQualifier prefixes each row with its port's short name and a dot: "PortA"
            // and "Op1" give "PortA.Op1".
            var grid = new ComSpecGridControlViewModel { DisplayPortQualifier = true };

            grid.SetPort(Port("PortA", ClientServerInterface("Op1")), false);

            Assert.Equal("PortA.Op1", Assert.Single(grid.Elements1).InterfaceElement);
        }
    }
}
