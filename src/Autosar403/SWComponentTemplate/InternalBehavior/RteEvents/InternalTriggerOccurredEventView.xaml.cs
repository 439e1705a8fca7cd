/*
 * Code-behind for the XAML view of an internal-trigger-occurred event, whose constructor only
 * builds the markup-defined controls through InitializeComponent.
 */
using System.Windows;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
	/// Interaction logic for InternalTriggerOccurredEventView.xaml
	/// </summary>
    public partial class InternalTriggerOccurredEventView : BaseView 
	{
		public InternalTriggerOccurredEventView()
		{
			this.InitializeComponent();
        }
    }
}
