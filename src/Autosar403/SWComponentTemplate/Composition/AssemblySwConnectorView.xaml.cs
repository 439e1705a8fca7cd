/*
 * Code-behind for a XAML view derived from BaseView, whose only logic is building its
 * markup-defined content in the constructor.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.GuiFoundation.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
    public partial class AssemblySwConnectorView : BaseView
    {
        public AssemblySwConnectorView()
        {
            // Loads the controls declared in the markup; until it runs, the view has no content.
            this.InitializeComponent();
        }
    }
}
