using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// Interaction logic for the view of an Parameter interface
    /// </summary>
    public partial class ParameterInterfaceView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterInterfaceView"/> class.
        /// </summary>
        public ParameterInterfaceView()
        {
            // Loads the XAML, which holds only the shared named-entity property control.
            InitializeComponent();
        }
    }
}
