using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    /// <summary>
    /// This class represents the view of the <see cref="PortDefinedArgumentValueViewModel"/>.
    /// </summary>
    public partial class PortDefinedArgumentValueView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of <see cref="PortDefinedArgumentValueView"/>.
        /// </summary>
        public PortDefinedArgumentValueView()
        {
            // Loads the XAML layout; the view gets its data from the port defined argument value
            // view model.
            InitializeComponent();
        }
    }
}
