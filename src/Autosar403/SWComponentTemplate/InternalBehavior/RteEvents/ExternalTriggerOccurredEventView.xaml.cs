/*
 * Code-behind for the external-trigger-occurred event view; its constructor only loads the XAML
 * content, everything else comes from BaseView.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    using System.Windows.Controls;
    using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

    public partial class ExternalTriggerOccurredEventView : BaseView
    {
        public ExternalTriggerOccurredEventView()
          : base()
        {
            this.InitializeComponent();
        }
    }
}
