using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// Interaction logic for the view of an NvData interface
    /// </summary>
    public partial class NvDataInterfaceView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NvDataInterfaceView"/> class.
        /// </summary>
        public NvDataInterfaceView()
        {
            // Loads the XAML, which holds only the shared named-entity property control.
            InitializeComponent();
        }
    }
}
