/*
 * Code-behind for a WPF view whose content is declared in its XAML and hosted as a BaseView.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    /// <summary>
    /// Interaction logic for ParameterDataView.xaml
    /// </summary>
    public partial class ParameterDataView : BaseView
    {
        public ParameterDataView()
        {
            // Builds the XAML-declared elements; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
