/*
 * Code-behind for the atomic software component type view; its constructor only loads the
 * XAML-defined layout.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.AtomicSwComponent
{
    using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

    public partial class AtomicSwComponentTypeView : BaseView
    {
        public AtomicSwComponentTypeView()
        {
            InitializeComponent();
        }
    }
}
