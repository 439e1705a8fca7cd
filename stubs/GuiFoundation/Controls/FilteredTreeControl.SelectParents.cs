// Stand-in for the host application's filtered tree control view models
// (torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels): not part of this project.
namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels
{
    public abstract partial class TreeElementViewModel
    {
        /// <summary>Gives every parent node up the tree the state of its children: ticked when all are, not ticked when none is, else partly ticked.</summary>
        public void SelectMinBranchOfParents()
        {
            for (ITreeElementViewModel parent = Owner; parent != null; parent = parent.Owner)
            {
                parent.IsSelected = StateOf(parent.Children);
            }
        }
    }
}
