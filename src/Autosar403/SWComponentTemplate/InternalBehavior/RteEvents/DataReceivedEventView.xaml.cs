/*
 * Code-behind for the data received event view; its parameterless constructor, needed by the view
 * model's new() constraint, only loads the XAML.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Interaction logic for DataReceivedEventView.xaml
    /// </summary>
    public partial class DataReceivedEventView : BaseView
    {
        public DataReceivedEventView()
        {
            InitializeComponent();
        }
    }
}
