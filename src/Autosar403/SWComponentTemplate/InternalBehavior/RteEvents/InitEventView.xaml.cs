/*
 * Code-behind for the init event view; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Interaction logic for InitEventView.xaml
    /// </summary>
    public partial class InitEventView: BaseView
    {
        public InitEventView()
        {
            InitializeComponent();
        }
    }
}
