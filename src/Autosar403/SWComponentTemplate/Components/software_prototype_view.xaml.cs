/*
 * Code-behind for a BaseView dialog whose constructor only builds the controls declared in its
 * XAML.
 */
using System.Windows.Controls;

using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components
{
    /// <summary>
    /// Interaction logic for SwComponentPrototypeView.xaml
    /// </summary>
    public partial class SwComponentPrototypeView : BaseView
    {
        public SwComponentPrototypeView()
        {
            InitializeComponent();
        }
    }
}
