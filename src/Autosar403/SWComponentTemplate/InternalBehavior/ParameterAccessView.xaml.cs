using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    /// <summary>
    /// This class represents the view of the <see cref="ParameterAccessViewModel"/>.
    /// </summary>
    public partial class ParameterAccessView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ParameterAccessView"/>.
        /// </summary>
        public ParameterAccessView()
        {
            // Loads the XAML layout; the view gets its data from the parameter access view model.
            InitializeComponent();
        }
    }
}
