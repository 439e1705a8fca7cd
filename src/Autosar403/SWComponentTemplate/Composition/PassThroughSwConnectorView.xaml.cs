/*
 * Code-behind for the pass-through connector dialog view, a BaseView that
 * PassThroughSwConnectorViewModel names as its view type.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
    /// <summary>
    /// Interaction logic for PassThroughSwConnectorView.xaml
    /// </summary>
    public partial class PassThroughSwConnectorView : BaseView
    {
        public PassThroughSwConnectorView()
        {
            // Only loads the controls declared in the XAML markup; all logic sits in the view
            // model.
            InitializeComponent();
        }
    }
}
