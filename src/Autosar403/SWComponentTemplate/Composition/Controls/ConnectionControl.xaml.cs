/*
 * Code-behind for the ConnectionControl markup; the rest of this partial class is generated from
 * its XAML.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition.Controls
{
    /// <summary>
    /// Interaction logic for ConnectionControl.xaml
    /// </summary>
    public partial class ConnectionControl
    {
        public ConnectionControl()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
