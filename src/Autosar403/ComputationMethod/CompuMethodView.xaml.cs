/*
 * Code-behind for the computation-method view: it turns off DevExpress optimized-mode verification
 * and commits each cell edit to the bound wrapper as it changes.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using DevExpress.Xpf.Grid;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod
{
    /// <summary>
    /// Interaction logic for CompuMethodView.xaml
    /// </summary>
    public partial class CompuMethodView : BaseView
    {
        public CompuMethodView()
        {
            InitializeComponent();
            // A static setting, so it applies to every DevExpress grid view in the process.
            DevExpress.Xpf.Grid.DataViewBase.DisableOptimizedModeVerification = true;
        }

        private void TableView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableView tv = sender as TableView;
            // Posting on each change runs the wrapper setter at once, so rejected text and errors
            // appear while typing.
            tv.PostEditor();
            tv.ValidateEditor();

            return;
        }

    }
}
