// Stand-in for the host application's filtered tree (torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl):
// not part of this project.
namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    public partial class BasicFilteredTreeViewModel
    {
        /// <summary>Whether the tree shows its filter box.</summary>
        public bool ShowFilter { get; set; } = true;
    }

    /// <summary>The tree of a dialog or selection dialog.</summary>
    public partial class FilteredTreeViewModel : BasicFilteredTreeViewModel
    {
    }
}
