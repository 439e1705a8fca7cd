/*
 * Code-behind for the internal-behavior view: the constructor only calls InitializeComponent,
 * which builds the XAML-declared content of this partial class.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
    public partial class InternalBehaviorView
    {
        public InternalBehaviorView()
        {
            InitializeComponent();
        }
    }
}
