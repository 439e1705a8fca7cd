/*
 * Code-behind for the XAML view of a mode-switched-ack event. Its constructor only calls
 * InitializeComponent to build the markup-defined controls, and it adds no logic beyond BaseView.
 */
using System.Windows;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Interaction logic for ModeSwitchedAckEventView.xaml
    /// </summary>
    public partial class ModeSwitchedAckEventView : BaseView 
    {
        public ModeSwitchedAckEventView()
        {
            this.InitializeComponent();
        }
    }
}
