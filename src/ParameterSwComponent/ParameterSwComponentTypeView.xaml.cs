/*
 * Code-behind for the parameter component type view; its constructor only loads the XAML-defined
 * layout.
 */
using torneTec.SystemDesk.DialogFoundationWPF.DialogBase;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.ParameterSwComponent
{
    public partial class ParameterSwComponentTypeView : BaseView
    {
        public ParameterSwComponentTypeView()
        {
            this.InitializeComponent();
        }
    }
}
