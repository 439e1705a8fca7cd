/*
 * Code-behind for the SwDataDefPropsControl view, whose constructor only loads its XAML-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary
{
    /// <summary>
    /// Interaction logic for SwDataDefPropsControl.xaml
    /// </summary>
    public partial class SwDataDefPropsControl
    {
        public SwDataDefPropsControl()
        {
            this.InitializeComponent();
        }
    }
}
