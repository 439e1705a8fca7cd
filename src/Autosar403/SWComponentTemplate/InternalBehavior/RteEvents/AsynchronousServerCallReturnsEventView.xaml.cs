/*
 * Code-behind for a WPF view derived from BaseView; its only logic is the constructor, which loads
 * the XAML-defined layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Interaction logic for AsynchronousServerCallReturnsEventView.xaml
    /// </summary>
    public partial class AsynchronousServerCallReturnsEventView: BaseView
    {
        public AsynchronousServerCallReturnsEventView()
        {
            InitializeComponent();
        }

    }
}
