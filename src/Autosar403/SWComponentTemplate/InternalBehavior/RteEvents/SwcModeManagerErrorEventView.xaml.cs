/*
 * Code-behind for the SwcModeManagerErrorEvent dialog view, built on the shared BaseView; its
 * constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Interaction logic for SwcModeManagerErrorEventView.xaml.
    /// </summary>
    public partial class SwcModeManagerErrorEventView : BaseView
    {
        public SwcModeManagerErrorEventView()
        {
            InitializeComponent();
        }
    }
}
