/*
 * Code-behind for the internal triggering point view; its constructor only loads the XAML-defined
 * layout.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.IB.Runnable.TrigPoint
{
    public partial class InternalTrigPointView
    {
        public InternalTrigPointView()
        {
            InitializeComponent();
        }
    }
}
