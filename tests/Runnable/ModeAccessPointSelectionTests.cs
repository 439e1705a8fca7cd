/*
 * Tests the dialog that picks mode declaration groups for a runnable's mode access points, and the
 * grid row that shows such a point. The dialog is built with BuildTree, ticked in its tree and
 * applied with ApplyChanges, which creates, keeps or removes access points on the runnable.
 * GroupNode walks the tree down to the single group node.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.Runnable;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.Runnable
{
    public class ModeAccessPointSelectionTests
    {
        [Fact]
        public void ASelectedModeGroupBecomesAnAccessPointNamedAfterItsPortAndIsKeptNextTime()
        {
            var component = ElementFactory.Create<IAtomicSwComponentType>();
            IRunnableEntity runnable = component.InternalBehaviors.AddNew().Runnables.AddNew();
            var modeSwitch = ElementFactory.Create<IModeSwitchInterface>();
            IModeDeclarationGroupPrototype group = modeSwitch.ModeGroup.SetNew();
            group.ShortName.Set("Group");
            var port = ElementFactory.CreateOwned<IPPortPrototype>(component);
            port.ShortName.Set("Port");
            // The mode switch interface is given to a provided port of the component, so its group
            // appears in the dialog under that port.
            port.TrySetInterface(modeSwitch);
            component.Ports.Add(port);

            var dialog = new ModeAccessPointSelectionDialog(runnable);
            dialog.BuildTree(null);
            GroupNode(dialog).IsSelected = true;
            dialog.ApplyChanges();
            IModeAccessPoint accessPoint = runnable.ModeAccessPoints.Single();
            var row = new ModeAccessPointWrapper { Element = accessPoint };
            Assert.Equal("Port", row.Port);
            Assert.Equal("Group", row.ModeDeclaration);
            // The new access point's short name joins the port and group names with an underscore.
            Assert.Equal("Port_Group", row.ShortName);

            var again = new ModeAccessPointSelectionDialog(runnable);
            again.BuildTree(null);
            // A second dialog over the same runnable starts with the group ticked, and applying it
            // keeps the existing access point instead of creating another.
            Assert.True(GroupNode(again).IsSelected);
            again.ApplyChanges();
            Assert.Same(accessPoint, runnable.ModeAccessPoints.Single());
        }

        [Fact]
        public void ApplyingTheSelectionDeletesAccessPointsWithoutModeGroup()
        {
            var runnable = ElementFactory.Create<IRunnableEntity>();
            IModeAccessPoint unreferenced = runnable.ModeAccessPoints.AddNew();

            // ApplyChanges runs here without BuildTree, and it still removes an access point that
            // has no mode group.
            new ModeAccessPointSelectionDialog(runnable).ApplyChanges();

            Assert.DoesNotContain(unreferenced, runnable.ModeAccessPoints);
        }

        private static ITreeElementViewModel GroupNode(ModeAccessPointSelectionDialog dialog)
        {
            // Descends through the single root and one single child at each of the next three
            // levels to reach the group node; it fails if any level holds more or fewer than one
            // element.
            return dialog.FilteredTreeViewModel.Elements.Single().Children.Single().Children.Single().Children.Single();
        }
    }
}
