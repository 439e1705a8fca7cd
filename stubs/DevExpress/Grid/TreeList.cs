// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid): not part of this project.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Grid
{
    /// <summary>A grid that shows its rows as a tree.</summary>
    public partial class TreeListControl : Control
    {
        public TreeListView View { get; set; }
    }

    /// <summary>The view of a tree list: edits its cells.</summary>
    public partial class TreeListView : Control
    {
        public event TreeList.TreeListCellValueChangedEventHandler CellValueChanging;

        /// <summary>Hands the value being edited to the row.</summary>
        public void PostEditor()
        {
        }
    }

    /// <summary>A column of a grid.</summary>
    public partial class GridColumn : FrameworkContentElement
    {
        public BindingBase Binding { get; set; }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public partial class TreeListCellValueChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);
}
