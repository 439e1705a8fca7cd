using System.Windows.Markup;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.CommonStructure.TriggerDeclaration
{
    /// <summary>
    /// Interaction logic for TriggerView.xaml
    /// </summary>
    public partial class TriggerView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerView"/> class.
        /// </summary>
        public TriggerView()
        {
            // Loads the XAML-defined layout for the trigger dialog; it must run before any control
            // is accessed.
            InitializeComponent();
        }
    }
}
