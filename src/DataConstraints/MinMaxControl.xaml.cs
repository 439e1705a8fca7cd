/*
 * Code-behind for a WPF user control whose layout is defined entirely in its XAML; the constructor
 * only loads that markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints
{
    /// <summary>
    /// Interaction logic for MinMaxControl.xaml
    /// </summary>
    public partial class MinMaxControl : UserControl
    {
        #pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor.
        public MinMaxControl()
        #pragma warning restore CS8618 // Non-nullable field must contain a non-null value when exiting constructor.
        {
            InitializeComponent();
        }
    }
}
