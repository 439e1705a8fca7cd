/*
 * Code-behind for the resource consumption view; the constructor only loads the XAML-defined
 * layout through InitializeComponent.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ResourceConsumption
{
    public partial class ResourceConsumptionView : BaseView
    {
        public ResourceConsumptionView()
        {
            InitializeComponent();
        }
    }
}
