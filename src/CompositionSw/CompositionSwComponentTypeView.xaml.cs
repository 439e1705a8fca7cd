/*
 * Code-behind for a WPF dialog view built on BaseView; its constructor only loads the XAML-defined
 * layout through InitializeComponent and holds no other logic.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CompositionSw
{
    using System.Windows;

    using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
    using System.Windows.Controls;
    using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

    /// <summary>
    /// Interaction logic for CompositionSwComponentTypeView.xaml
    /// </summary>
    public partial class CompositionSwComponentTypeView : BaseView
    {
        public CompositionSwComponentTypeView()
        {
            InitializeComponent();
        }
    }
}
