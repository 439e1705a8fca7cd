/*
 * Code-behind for the sender-receiver view; the constructor only loads the layout defined in the
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// Interaction logic for SenderReceiverView.xaml
    /// </summary>
    public partial class SenderReceiverView : BaseView
    {
        public SenderReceiverView()
        {
            InitializeComponent();
        }

    }
}
