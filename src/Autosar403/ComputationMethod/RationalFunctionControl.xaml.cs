/*
 * Hosts a WPF user control whose SpacingColumnWidth text property is stored as a GridLength in a
 * dependency property. Each get and set converts between text and GridLength with
 * GridLengthConverter in the invariant culture. For example, "Auto" or "2*" is parsed on set and
 * turned back into text on get.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod
{
    /// <summary>
    /// Interaction logic for RationalFunctionControl.xaml
    /// </summary>
    public partial class RationalFunctionControl : UserControl
    {

        public readonly static DependencyProperty SpacingColumnWidthProperty =
            DependencyProperty.RegisterAttached("SpacingColumnWidth", typeof(GridLength), typeof(RationalFunctionControl));

        public RationalFunctionControl()
        {
            InitializeComponent();
        }

        public string SpacingColumnWidth
        {
            get
            {
                return new GridLengthConverter().ConvertToInvariantString(GetValue(SpacingColumnWidthProperty));
            }
            set
            {
                SetValue(SpacingColumnWidthProperty, (GridLength)new GridLengthConverter().ConvertFromInvariantString(value));
            }
        }
    }
}
