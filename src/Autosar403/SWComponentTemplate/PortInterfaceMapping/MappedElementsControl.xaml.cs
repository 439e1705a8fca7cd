/*
 * Code-behind for a control that lets elements be dragged from two source grids onto a mapping
 * grid. While a drag is over the grid, it decides where a drop is allowed. On drop, it either
 * hands the first dragged row to the mapping row under the pointer, or asks the DataContext to
 * create a new mapping from it. Which side of the mapping the element goes to depends only on
 * whether the source control is named "firstGrid".
 */
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// Interaction logic for MappedElementsControl.xaml
    /// </summary>
    public partial class MappedElementsControl : UserControl
    {
        public MappedElementsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A drop onto an existing row is allowed only over the column matching the source grid:
        /// "firstColumn" for "firstGrid" and "secondColumn" for any other source. When the pointer
        /// is over no column, AllowDrop keeps its previous value.
        /// </summary>
        private void GridDragDropManager_OnDragOver(object sender, GridDragOverEventArgs e)
        {
            if (e.TargetRow != null)
            {
                // No insertion marker is shown, because a drop onto a row fills a mapping slot
                // rather than inserting a row.
                e.ShowDropMarker = false;

                if (e.SourceControl.Name == "firstGrid")
                {
                    if (e.HitInfo.Column != null)
                    {
                        e.AllowDrop = e.HitInfo.Column.Name == "firstColumn";
                        e.Manager.AllowDrop = e.AllowDrop;
                    }
                }
                else
                {
                    if (e.HitInfo.Column != null)
                    {
                        e.AllowDrop = e.HitInfo.Column.Name == "secondColumn";
                        e.Manager.AllowDrop = e.AllowDrop;
                    }
                }
            }
            else
            {
                // Off any row, a drop is always allowed; OnDrop then creates a new mapping if the
                // pointer is in the data area.
                e.AllowDrop = true;
                e.Manager.AllowDrop = true;
            }
        }

        private void GridDragDropManager_OnDrop(object sender, GridDropEventArgs e)
        {
            e.Handled = true;
            MayBe.ReturnSuccess(e);
            // Only the first dragged row is used, even when several rows are dragged. The target
            // row must implement IAcceptMappingElementDrop, or the cast throws.
            if (e.TargetRow != null)
            {
                if (e.SourceControl.Name == "firstGrid")
                {
                    ((IAcceptMappingElementDrop)e.TargetRow).DropFirstInterfaceElement(e.SourceManager.DraggingRows[0]);
                }
                else
                {
                    ((IAcceptMappingElementDrop)e.TargetRow).DropSecondInterfaceElement(
                        e.SourceManager.DraggingRows[0]);
                }
            }
            else
            {
                // A drop outside the data area, such as on a header, does nothing. The DataContext
                // must implement ICanCreateNewMapping, and the unused side of the new mapping is
                // passed as null.
                if (e.HitInfo.IsDataArea)
                {
                    if (e.SourceControl.Name == "firstGrid")
                    {
                        ((ICanCreateNewMapping)DataContext).CreateNewMapping(e.SourceManager.DraggingRows[0], null);
                    }
                    else
                    {
                        ((ICanCreateNewMapping)DataContext).CreateNewMapping(null,e.SourceManager.DraggingRows[0]);
                    }
                }
            }
        }
    }
}
