/*
 * Code-behind for two grids of unmapped elements. Dragging a row from one grid onto a row cell of
 * the other calls CreateNewMapping on the DataContext, which must implement ICanCreateNewMapping.
 * The first grid's row is always passed as the first argument.
 */
using System.Windows.Controls;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// Interaction logic for UnmappedElementsControl.xaml
    /// </summary>
    public partial class UnmappedElementsControl
    {
        public UnmappedElementsControl()
        {
            InitializeComponent();

            // Active is a static property, so this localizer applies to every grid, not only this
            // control's.
            XtraLocalizer<GridControlStringId>.Active = new DragAndDropGridControlLocalizer();
        }

        private void DnDFirstElement_OnDragOver(object sender, GridDragOverEventArgs e)
        {
            e.ShowDropMarker = false;
            // A drop is allowed only from the other grid and only over a row cell. The manager
            // flag is given the same value.
            e.AllowDrop = ReferenceEquals(e.SourceControl, secondGrid) && e.HitInfo.InRowCell;
            e.Manager.AllowDrop = e.AllowDrop;
        }

        private void DnDFirstElement_OnDrop(object sender, GridDropEventArgs e)
        {
            // The drop is marked handled in every case, even when no mapping is created.
            e.Handled = true;

            // Only the first dragged row is used.
            if (ReferenceEquals(e.SourceControl, secondGrid) && e.HitInfo.InRowCell && e.TargetRow != null)
            {
                ((ICanCreateNewMapping)DataContext).CreateNewMapping(e.TargetRow, e.DraggedRows[0]);
            }
        }

        private void DnDSecondElement_OnDragOver(object sender, GridDragOverEventArgs e)
        {
            e.ShowDropMarker = false;
            e.AllowDrop = ReferenceEquals(e.SourceControl, firstGrid) && e.HitInfo.InRowCell;
            e.Manager.AllowDrop = e.AllowDrop;
        }

        private void DnDSecondElement_OnDrop(object sender, GridDropEventArgs e)
        {
            e.Handled = true;

            // The arguments are swapped compared with the first-grid drop, so the first grid's row
            // still comes first.
            if (ReferenceEquals(e.SourceControl, firstGrid) && e.HitInfo.InRowCell && e.TargetRow != null)
            {
                ((ICanCreateNewMapping)DataContext).CreateNewMapping(e.DraggedRows[0], e.TargetRow);
            }
        }
    }
}
