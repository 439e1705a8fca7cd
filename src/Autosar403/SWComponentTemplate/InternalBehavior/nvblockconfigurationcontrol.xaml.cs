/*
 * Code-behind for a user control that only loads its XAML-defined layout through
 * InitializeComponent and adds no logic of its own.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    /// <summary>
    /// Interaktionslogik für NvBlockConfigurationControl.xaml
    /// </summary>
    public partial class NvBlockConfigurationControl : UserControl
    {
        public NvBlockConfigurationControl()
        {
            InitializeComponent();
        }
    }
}
