/*
 * Code-behind for the value specification dialog; besides setup, it pushes tree cell edits to the
 * bound data while the user is still typing.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    /// <summary>
    /// This class represent the main dialog UI window.
    /// </summary>
    /// <seealso cref="torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.BaseView" />
    public partial class ValueSpecificationView
    {
        #region Constructor

        public ValueSpecificationView()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// PostEditor commits the editor's value on every change, so the bound wrapper validates it
        /// at once instead of waiting until the cell loses focus.
        /// </summary>
        private void TreeListView_CellValueChanging(object sender, TreeListCellValueChangedEventArgs e)
        {
            (sender as TreeListView).PostEditor();
        }
    }
}
