/*
 * Code-behind for the delegation connector dialog view; its constructor only loads the layout
 * defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
    /// <summary>
    /// Interaction logic for DelegationSwConnectorView.xaml
    /// </summary>
    public partial class DelegationSwConnectorView : BaseView
    {
        public DelegationSwConnectorView()
        {
            InitializeComponent();
        }

    }
}
