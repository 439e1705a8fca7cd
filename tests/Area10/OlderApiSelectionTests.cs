using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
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
    }
}
