/*
 * Code-behind for the SwAddrMethodView dialog view, whose constructor only loads its XAML-defined
 * layout.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary
{
    /// <summary>
    /// Interaction logic for SwAddrMethodView.xaml
    /// </summary>
    public partial class SwAddrMethodView : BaseView
    {
        public SwAddrMethodView()
        {
           InitializeComponent();
        }
    }
}
