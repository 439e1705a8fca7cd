/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent; it adds no logic or state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ServiceNeeds
{
    /// <summary>
    /// Interaction logic for NvBlockNeedsControl.xaml
    /// </summary>
    public partial class NvBlockNeedsControl : UserControl
    {
        public NvBlockNeedsControl()
        {
            InitializeComponent();
        }
    }
}
