using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// Interaction logic for the view of an Mode switch interface
    /// </summary>
    public partial class ModeSwitchInterfaceView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModeSwitchInterfaceView"/> class.
        /// </summary>
        public ModeSwitchInterfaceView()
        {
            // Loads the XAML, which holds only the shared named-entity property control.
            InitializeComponent();
        }
    }
}
