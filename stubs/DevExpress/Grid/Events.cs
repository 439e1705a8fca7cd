// Stand-in for the DevExpress WPF grid and editors (row, cell and validation events): not part of this project.
// Only what the communication specification grid, the computation method view and the mapping controls hook in XAML.

namespace DevExpress.Xpf.Grid
{
    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public partial class TableView
    {
        public event RowDoubleClickEventHandler RowDoubleClick;

        /// <summary>Raised while the user changes the value of a cell, before the editor closes.</summary>
        public event CellValueChangedEventHandler CellValueChanging;
    }

    public partial class GridColumn
    {
        /// <summary>Raised when the value of a cell of this column is to be validated.</summary>
        public event Editors.ValidationEventHandler Validate;
    }
}

namespace DevExpress.Xpf.Editors
{
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
