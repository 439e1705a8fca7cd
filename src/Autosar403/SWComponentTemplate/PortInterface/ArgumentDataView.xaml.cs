/*
 * Code-behind for the argument data dialog view; its constructor only loads the XAML-defined
 * layout through InitializeComponent.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// Interaction logic for ArgumentDataView.xaml
    /// </summary>
    public partial class ArgumentDataView : BaseView
    {

        public ArgumentDataView()
        {
            InitializeComponent();
        }

    }
}
