using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.XtraEditors.DXErrorProvider;

using torneTec.SystemDesk.Core.ParseOverflow;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    /// <summary>
    /// Interaction logic for ComSpecGridControl.xaml
    /// </summary>
    public partial class ComSpecGridControl : UserControl
    {
        public ComSpecGridControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An empty string is accepted so the user can clear the cell.
        /// </summary>
        public void ValidateUint(object sender, ValidationEventArgs e)
        {
            e.IsValid = true;
            if (e.Value is string str)
            {
                if (str == string.Empty)
                {
                    return;
                }

                if (!uint.TryParse(str, out uint value))
                {
                    e.IsValid = false;
                    e.SetError("Number must be an uint.", ErrorType.Critical);
                }
            }
        }

        public void ValidateDouble(object sender, ValidationEventArgs e)
        {
            e.IsValid = true;
            if (e.Value is string str)
            {
                if (str == string.Empty)
                {
                    return;
                }

                // IsOverflow rejects text whose value TryParse turned into an infinity or lost,
                // which TryParse alone accepts.
                if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) || value.IsOverflow(str))
                {
                    e.IsValid = false;
                    e.SetError("Number must be a double.", ErrorType.Critical);
                }
            }
        }

        /// <summary>
        /// Double-click opens the detail dialog only when the click landed on cell content, not on
        /// grid chrome or the check box area.
        /// </summary>
        private void TableView1_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (TableViewHitTest())
            {
                ((ComSpecGridControlViewModel)DataContext).DisplaySubDialogTable1(e.HitInfo.RowHandle);
            }
        }

        private void TableView2_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (TableViewHitTest())
            {
                ((ComSpecGridControlViewModel)DataContext).DisplaySubDialogTable2(e.HitInfo.RowHandle);
            }
        }

        /// <summary>
        /// Decides by the element directly under the mouse whether a double-click hit a cell.
        /// </summary>
        private bool TableViewHitTest()
        {
            IInputElement directlyOver = Mouse.DirectlyOver;
            // CheckEdit changes inner checkbox size which causes the cell to get an ColumnCellRowSpannerMouseHandler
            // but that one does not extend over the full cell, so check for FitRowContentPresenter as direct parent to detect full cell
            if (directlyOver is DXBorder switchView && switchView.TemplatedParent is FitRowContentPresenter)
            {
                return true;
            }
            // For normal cell click the mouse handler are these three types and the directly over are the ancestor ones (no inherited or other handler is there after clicking)
            return !(directlyOver is Grid) && !(directlyOver is Border) && !(directlyOver is System.Windows.Shapes.Rectangle) && !(directlyOver is System.Windows.Shapes.Path);
        }
    }
}
