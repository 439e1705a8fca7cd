using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using Xunit;

namespace SoftwareSystems.Tests.Area10
{
    public class OlderApiSelectionTests
    {
        [Fact]
        public void InterRunnableVariablesDialogTicksTheReadVariablesAndWritesTheTicksBack()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            var runnable = ElementFactory.Create<IRunnableEntity>();
            runnable.Owner = behavior;
            IVariableDataPrototype kept = behavior.ExplicitInterRunnableVariables.AddNew();
            IVariableDataPrototype dropped = behavior.ExplicitInterRunnableVariables.AddNew();
            IVariableDataPrototype added = behavior.ImplicitInterRunnableVariables.AddNew();
            runnable.ReadLocalVariables.AddNew().AccessedVariable.SetNew().LocalVariableRef.Set(kept);
            runnable.ReadLocalVariables.AddNew().AccessedVariable.SetNew().LocalVariableRef.Set(dropped);
            runnable.ReadLocalVariables.AddNew();
            runnable.WrittenLocalVariables.AddNew().AccessedVariable.SetNew().LocalVariableRef.Set(added);

            var dialog = new InterrunableVariablesSelectionDialog(runnable, LocalVariableKind.Read);
            dialog.BuildTree(null);
            ITreeElementViewModel implicitNode = dialog.Elements[0];
            ITreeElementViewModel explicitNode = dialog.Elements[1];
            Assert.Equal(new[] { true, true }, explicitNode.Children.Select(node => node.IsSelected));
            Assert.False(implicitNode.Children.Single().IsSelected);

            explicitNode.Children[1].IsSelected = false;
            implicitNode.Children.Single().IsSelected = true;
            dialog.UpdateAccessPoints();

            Assert.Equal(new[] { kept, added }, runnable.ReadLocalVariables.Select(access => access.AccessedVariable.Value.LocalVariableRef.Value));
            Assert.Single(runnable.WrittenLocalVariables);
        }

        [Fact]
        public void ExclusiveAreaDialogTicksTheAreasOfItsKindAndRemembersUntickedOnes()
        {
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            var runnable = ElementFactory.Create<IRunnableEntity>();
            runnable.Owner = behavior;
            IExclusiveArea entered = behavior.ExclusiveAreas.AddNew();
            IExclusiveArea runInside = behavior.ExclusiveAreas.AddNew();
            runnable.CanEnterExclusiveAreaRefs.Add(entered);
            runnable.RunsInsideExclusiveAreaRefs.Add(runInside);

            var dialog = new ExclusiveAreaSelectionDialog("Areas", runnable, ExclusiveAreaKind.CanEnterExclusiveArea);
            dialog.BuildTree(null);
            var nodes = dialog.Elements.Single().Children;
            Assert.Equal(new[] { true, false }, nodes.Select(node => node.IsSelected));
            Assert.Equal(new object[] { entered }, dialog.GetSelectedElements());

            nodes[0].IsSelected = false;
            Assert.Empty(dialog.GetSelectedElements());
            Assert.Equal(new object[] { entered }, dialog.GetRemovedElements());
        }

        [Fact]
        public void DataAccessDialogListsTheReceivedDataElementsAndWritesTheTicksBack()
        {
            var component = ElementFactory.Create<ISwComponentType>();
            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            behavior.Owner = component;
            var runnable = ElementFactory.Create<IRunnableEntity>();
            runnable.Owner = behavior;
            var senderReceiver = ElementFactory.Create<ISenderReceiverInterface>();
            IVariableDataPrototype speed = senderReceiver.DataElements.AddNew();
            IVariableDataPrototype load = senderReceiver.DataElements.AddNew();
            var port = ElementFactory.Create<IRPortPrototype>();
            port.RequiredInterfaceTref.Set(senderReceiver);
            component.Ports.Add(port);
            component.Ports.Add(ElementFactory.Create<IRPortPrototype>());
            var read = runnable.DataReceivePointByValues.AddNew().AccessedVariable.SetNew().AutosarVariableIref.SetNew();
            read.PortPrototypeRef.Set(port);
            read.TargetDataPrototypeRef.Set(speed);

            var dialog = new DataAccessSelectionDialog(runnable);
            dialog.BuildTree(null);
            ITreeElementViewModel portNode = dialog.Elements.Single().Children.Single();
            Assert.Equal(new[] { true, false }, portNode.Children.Select(node => node.IsSelected));

            portNode.Children[0].IsSelected = false;
            portNode.Children[1].IsSelected = true;
            dialog.UpdateAccessPoints();

            var access = Assert.Single(runnable.DataReceivePointByValues);
            Assert.Same(load, access.AccessedVariable.Value.AutosarVariableIref.Value.TargetDataPrototypeRef.Value);
            Assert.Same(port, access.AccessedVariable.Value.AutosarVariableIref.Value.PortPrototypeRef.Value);
        }
    }
}
