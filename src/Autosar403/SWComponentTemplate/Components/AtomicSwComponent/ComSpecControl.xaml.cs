using System.Windows.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent
{
    /// <summary>
    ///   The interaction logic for ComSpecControl.xaml
    /// </summary>
    public partial class ComSpecControl : UserControl
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ComSpecControl" /> class.
        /// </summary>
        public ComSpecControl()
        {
            // The XAML declares no content, so this control renders empty.
            this.InitializeComponent();
        }
    }
}
