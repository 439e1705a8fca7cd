/*
 * Code-behind for the variable and parameter interface mapping view, which turns on infinite grid
 * size before the XAML is loaded.
 */
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// Interaction logic for VariableAndParameterInterfaceMappingView.xaml
    /// </summary>
    public partial class VariableAndParameterInterfaceMappingView : BaseView
    {
        public VariableAndParameterInterfaceMappingView()
        {
            // This is a static setting, so it affects all data controls, and it is set before
            // InitializeComponent creates this view's grids.
            DataControlBase.AllowInfiniteGridSize = true;
            InitializeComponent();
        }
    }
}
