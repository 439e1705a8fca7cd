/*
 * A BaseView dialog whose constructor enables DevExpress infinite grid sizing and then loads its
 * XAML layout.
 */
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping {
    /// <summary>
    /// ClientServerInterfaceMappingView
    /// </summary>
    public partial class ClientServerInterfaceMappingView : BaseView {

        public ClientServerInterfaceMappingView() {
            // This is a static setting, so it applies to every DevExpress grid, and it runs before
            // InitializeComponent so the grids built from the XAML get it.
            DataControlBase.AllowInfiniteGridSize = true;
            InitializeComponent();
        }
    }
}
