/*
 * Code-behind for the application error dialog; its constructor only loads the layout defined in
 * XAML through InitializeComponent.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// Interaction logic for ApplicationErrorView.xaml
    /// </summary>
    public partial class ApplicationErrorView : BaseView
    {

        public ApplicationErrorView()
        {
            InitializeComponent();
        }

    }
}
