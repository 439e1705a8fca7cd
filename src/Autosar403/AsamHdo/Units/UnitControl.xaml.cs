/*
 * Hosts a unit editor whose physical-dimension group is disabled while IsReadOnly is true.
 * ShowFactor and ShowOffset are flags for XAML bindings and start out true. XML documentation
 * warnings for public members are turned off.
 */
#pragma warning disable CS1591

using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Units
{
    /// <summary>
    /// Interaction logic for UnitControl.xaml
    /// </summary>
    public partial class UnitControl : UserControl
    {
        #region Property

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.RegisterAttached(
            "IsReadOnly", typeof(bool), typeof(UnitControl), new PropertyMetadata(IsReadOnlyChanged));

        /// <summary>
        /// Registered without metadata, so its default is false. The constructor sets a local value
        /// of true, and a value set in XAML on the using element then replaces it; ShowOffset works
        /// the same way.
        /// </summary>
        public static readonly DependencyProperty ShowFactorProperty = DependencyProperty.RegisterAttached(
            "ShowFactor", typeof(bool), typeof(UnitControl));

        public static readonly DependencyProperty ShowOffsetProperty = DependencyProperty.RegisterAttached(
            "ShowOffset", typeof(bool), typeof(UnitControl));

        /// <summary>
        /// If value is <see langword="true" />, unit is protected against modification.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// True, if unit fastor is to be visible.
        /// </summary>
        public bool ShowFactor
        {
            get { return (bool)this.GetValue(ShowFactorProperty); }
            set { this.SetValue(ShowFactorProperty, value); }
        }

        /// <summary>
        /// True, if unit offset is to be visible.
        /// </summary>
        public bool ShowOffset
        {
            get { return (bool)this.GetValue(ShowOffsetProperty); }
            set { this.SetValue(ShowOffsetProperty, value); }
        }

        #endregion

        public UnitControl()
        {
            InitializeComponent();

            this.SetValue(ShowFactorProperty, true);
            this.SetValue(ShowOffsetProperty, true);
        }

        /// <summary>
        /// Maps the read-only flag onto the named group in the XAML: true disables it. The callback
        /// runs only on a change, so at the default false the group keeps whatever IsEnabled the
        /// XAML gives it.
        /// </summary>
        private static void IsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((UnitControl)d).gbPhysicalDimension.IsEnabled = !(bool)e.NewValue;
        }
    }
}
