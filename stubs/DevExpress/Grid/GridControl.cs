// Stand-in for the DevExpress WPF grid, drag-and-drop, localization and MVVM libraries: not part of this project.
// Only what the port interface mapping views and their code-behind use.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid.DragDrop")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm")]

namespace DevExpress.Xpf.Grid
{
    /// <summary>The base of the grid controls.</summary>
    public partial class DataControlBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase));

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public MultiSelectMode SelectionMode { get; set; }
    }

    public enum MultiSelectMode { Cell }

    public enum ShowFilterPanelMode { Never }

    public enum GridViewNavigationStyle { Cell }

    /// <summary>A grid: columns and a view over its items.</summary>
    public partial class GridControl : DataControlBase
    {
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public TableView View { get; set; }
    }

    /// <summary>A grid column.</summary>
    public partial class GridColumn
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(GridColumn));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public GridLength Width { get; set; }

        public bool AllowColumnFiltering { get; set; }

        public bool AllowAutoFilter { get; set; }
    }

    /// <summary>The table view of a grid.</summary>
    public partial class TableView : DependencyObject
    {
        public bool ShowColumnHeaders { get; set; } = true;

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public GridViewNavigationStyle NavigationStyle { get; set; }
    }

    /// <summary>The texts of the grid, by identifier.</summary>
    public enum GridControlStringId
    {
        MapCustomConditionCanNotFindSourceField,
        MapCustomConditionCantMapOneToMany,
        MapCustomConditionIncorrectComparison,
        MapCustomConditionEmptySourceName,
        MapCustomConditionFormat,
        MapCustomConditionToUnbound,
        MapCustomConditionToNewUnboundColumn,
    }

    /// <summary>The grid's text table; a subclass replaces texts in PopulateStringTable.</summary>
    public partial class GridControlLocalizer : DevExpress.Utils.Localization.XtraLocalizer<GridControlStringId>
    {
    }
}

namespace DevExpress.Xpf.Grid.DragDrop
{
    /// <summary>Where the mouse is over a grid during drag and drop.</summary>
    public partial class GridDragDropHitInfo
    {
        public GridColumn Column { get; set; }

        public bool InRowCell { get; set; }

        public bool IsDataArea { get; set; }
    }

    /// <summary>Drag and drop between grids, attached as a behavior.</summary>
    public partial class GridDragDropManager : DevExpress.Mvvm.Behavior
    {
        public bool AllowDrag { get; set; } = true;

        public bool AllowDrop { get; set; } = true;

        /// <summary>The rows being dragged from this manager's grid.</summary>
        public IList DraggingRows { get; set; } = new ArrayList();

        public event GridDragOverEventHandler DragOver;

        public event GridDropEventHandler Drop;
    }

    public delegate void GridDragOverEventHandler(object sender, GridDragOverEventArgs e);

    public delegate void GridDropEventHandler(object sender, GridDropEventArgs e);

    public partial class GridDragOverEventArgs : EventArgs
    {
        public object TargetRow { get; set; }

        public bool ShowDropMarker { get; set; } = true;

        public bool AllowDrop { get; set; }

        public FrameworkElement SourceControl { get; set; }

        public GridDragDropHitInfo HitInfo { get; set; }

        public GridDragDropManager Manager { get; set; }
    }

    public partial class GridDropEventArgs : EventArgs
    {
        public bool Handled { get; set; }

        public object TargetRow { get; set; }

        public FrameworkElement SourceControl { get; set; }

        public GridDragDropManager SourceManager { get; set; }

        public GridDragDropHitInfo HitInfo { get; set; }

        public IList DraggedRows { get; set; } = new ArrayList();
    }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>A table of texts by identifier, filled by PopulateStringTable when the grid asks for a text; <see cref="Active"/> is the one in use (process-wide).</summary>
    public partial class XtraLocalizer<T>
        where T : struct
    {
        private readonly System.Collections.Generic.Dictionary<T, string> strings = new System.Collections.Generic.Dictionary<T, string>();

        public static XtraLocalizer<T> Active { get; set; }

        protected virtual void PopulateStringTable()
        {
        }

        protected void AddString(T id, string text)
        {
            strings[id] = text;
        }
    }
}

namespace DevExpress.Mvvm
{
    /// <summary>A behavior attached to a control through <see cref="Interaction"/>.</summary>
    public partial class Behavior : DependencyObject
    {
    }

    public partial class BehaviorCollection : Collection<Behavior>
    {
    }

    /// <summary>Attaches behaviors to a control.</summary>
    public static partial class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject element)
        {
            var behaviors = (BehaviorCollection)element.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                element.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.Native
{
    public static partial class MayBe
    {
        /// <summary>Whether there is a value.</summary>
        public static bool ReturnSuccess<T>(this T value)
            where T : class
        {
            return value != null;
        }
    }
}
