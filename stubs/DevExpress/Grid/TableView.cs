// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid): not part of this project.

namespace DevExpress.Xpf.Grid
{
    /// <summary>The base of the grid views.</summary>
    public partial class DataViewBase
    {
        /// <summary>Turns off the grid's check of its optimized mode, for every grid of the process.</summary>
        public static bool DisableOptimizedModeVerification { get; set; }
    }

    /// <summary>The table view of a grid: edits its cells.</summary>
    public partial class TableView
    {
        /// <summary>Hands the value being edited to the row.</summary>
        public void PostEditor()
        {
        }

        /// <summary>Validates the value being edited; the stand-in has no editor open, so it is valid.</summary>
        public bool ValidateEditor()
        {
            return true;
        }
    }

    public partial class CellValueChangedEventArgs
    {
    }
}
