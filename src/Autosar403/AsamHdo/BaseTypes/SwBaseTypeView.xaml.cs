/*
 * Code-behind for a WPF view that derives from BaseView and only loads its XAML markup when it is
 * constructed.
 */
using System.Windows.Markup;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.BaseTypes
{
    /// <summary>
    /// Interaction logic for the SwBaseTypeView.xaml
    /// </summary>
    public partial class SwBaseTypeView : BaseView
    {
        public SwBaseTypeView()
        {
            InitializeComponent();
        }
    }
}
