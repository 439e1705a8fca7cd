/*
 * Code-behind for the port interface mapping set view; it only loads its XAML.
 */
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public partial class PortInterfaceMappingSetView : BaseView
    {
        public PortInterfaceMappingSetView()
        {
            InitializeComponent();
        }
    }
}
