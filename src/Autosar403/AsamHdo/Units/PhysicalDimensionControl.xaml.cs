/*
 * Displays one side of a physical dimension as part of a fraction over seven base quantities. Each
 * quantity is a double dependency property, and every change goes through one static callback. The
 * callback records the value in unitValues and raises PropertyChanged for the quantity and for the
 * visibility flags bound in XAML. QuotientTerme sets the reading of signs: unit flags pick
 * positive values in Dividend mode and negative ones otherwise. A quantity's number flag is hidden
 * when its magnitude is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Units
{
    public partial class PhysicalDimensionControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Last value seen for each quantity, keyed by the registered property name such as
        /// "Length". Only the change callback fills it, so a quantity still at its default 0 has no
        /// entry. IsVisibleSingleDividend and IsVisibleFractionLine scan it, which is why both are
        /// re-raised after every change.
        /// </summary>
        private readonly Dictionary<string, double> unitValues;

        private QuotientTermeType quotientTerme;

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no subscriber.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (a, b) => { };

        /// <summary>
        /// True only in Dividend mode when at least one recorded quantity is negative and none is
        /// positive, so no unit flag is visible in that mode; zeros count as neither. Example: Time
        /// = -1 alone gives true, and adding Length = 2 makes it false.
        /// </summary>
        public bool IsVisibleSingleDividend
        {
            get
            {
                if (this.QuotientTerme.Equals(QuotientTermeType.Dividend) && this.unitValues != null)
                {
                    return (this.unitValues.Any(t => t.Value < 0) && !this.unitValues.Any(t => t.Value > 0));
                }

                return false;
            }
        }

        /// <summary>
        /// In Dividend mode, true as soon as any recorded quantity is negative; in any other mode
        /// always false.
        /// </summary>
        public bool IsVisibleFractionLine
        {
            get
            {
                if (this.QuotientTerme.Equals(QuotientTermeType.Dividend) && this.unitValues != null)
                {
                    return this.unitValues.Any(t => t.Value < 0);
                }

                return false;
            }
        }

        #region Length

        /// <summary>
        /// Every quantity registers the same static callback with default 0.0. WPF calls it only
        /// when the value actually changes, so setting 0 on a fresh control records nothing.
        /// </summary>
        public static readonly DependencyProperty LengthProperty = DependencyProperty.RegisterAttached("Length", typeof(double), typeof(PhysicalDimensionControl), new PropertyMetadata(0.0D, OnPropertyChanged));

        public double Length
        {
            get
            {
                return (double)GetValue(LengthProperty);
            }

            set
            {
                SetValue(LengthProperty, value);
            }
        }

        /// <summary>
        /// Hidden only for 1 and -1; values of 0 or 2 leave it visible.
        /// </summary>
        public bool IsVisibleLength
        {
            get
            {
                return this.GetVisibilityValue(Length);
            }
        }

        /// <summary>
        /// Visible when the sign matches the mode; see GetVisibilityValue.
        /// </summary>
        public bool IsVisibleUnitLength
        {
            get
            {
                return this.GetVisibilityValue(Length, true);
            }
        }

        #endregion

        #region Weight

        public static readonly DependencyProperty WeightProperty = DependencyProperty.RegisterAttached("Weight", typeof(double), typeof(PhysicalDimensionControl), new PropertyMetadata(0.0D, OnPropertyChanged));

        public double Weight
        {
            get
            {
                return (double)GetValue(WeightProperty);
            }

            set
            {
                SetValue(WeightProperty, value);
            }
        }

        public bool IsVisibleWeight
        {
            get
            {
                return this.GetVisibilityValue(this.Weight);
            }
        }

        public bool IsVisibleUnitWeight
        {
            get
            {
                return this.GetVisibilityValue(this.Weight, true);
            }
        }

        #endregion

        #region Time

        public static readonly DependencyProperty TimeProperty = DependencyProperty.RegisterAttached("Time", typeof(double), typeof(PhysicalDimensionControl), new PropertyMetadata(0.0D, OnPropertyChanged));

        public double Time
        {
            get
            {
                return (double)GetValue(TimeProperty);
            }

            set
            {
                SetValue(TimeProperty, value);
            }
        }

        public bool IsVisibleTime
        {
            get
            {
                return this.GetVisibilityValue(this.Time);
            }
        }

        public bool IsVisibleUnitTime
        {
            get
            {
                return this.GetVisibilityValue(this.Time, true);
            }
        }

        #endregion

        #region Temperature

        public static readonly DependencyProperty TemperatureProperty = DependencyProperty.RegisterAttached("Temperature", typeof(double), typeof(PhysicalDimensionControl), new PropertyMetadata(0.0D, OnPropertyChanged));

        public double Temperature
        {
            get
            {
                return (double)GetValue(TemperatureProperty);
            }

            set
            {
                SetValue(TemperatureProperty, value);
            }
        }

        public bool IsVisibleTemperature
        {
            get
            {
                return this.GetVisibilityValue(this.Temperature);
            }
        }

        public bool IsVisibleUnitTemperature
        {
            get
            {
                return this.GetVisibilityValue(this.Temperature, true);
            }
        }

        #endregion

        #region Current

        public static readonly DependencyProperty CurrentProperty = DependencyProperty.RegisterAttached("Current", typeof(double), typeof(PhysicalDimensionControl), new PropertyMetadata(0.0D, OnPropertyChanged));

        public double Current
        {
            get
            {
                return (double)GetValue(CurrentProperty);
            }

            set
            {
                SetValue(CurrentProperty, value);
            }
        }

        public bool IsVisibleCurrent
        {
            get
            {
                return this.GetVisibilityValue(this.Current);
            }
        }

        public bool IsVisibleUnitCurrent
        {
            get
            {
                return this.GetVisibilityValue(this.Current, true);
            }
        }

        #endregion

        #region GramMolecule

        /// <summary>
        /// The registered name "GramMolecule" must match the suffix of IsVisibleGramMolecule and
        /// IsVisibleUnitGramMolecule, because the callback builds those notification names from it.
        /// </summary>
        public static readonly DependencyProperty GramMoleculeProperty = DependencyProperty.RegisterAttached("GramMolecule", typeof(double), typeof(PhysicalDimensionControl), new PropertyMetadata(0.0D, OnPropertyChanged));

        public double GramMolecule
        {
            get
            {
                return (double)GetValue(GramMoleculeProperty);
            }

            set
            {
                SetValue(GramMoleculeProperty, value);
            }
        }

        public bool IsVisibleGramMolecule
        {
            get
            {
                return this.GetVisibilityValue(this.GramMolecule);
            }
        }

        public bool IsVisibleUnitGramMolecule
        {
            get
            {
                return this.GetVisibilityValue(this.GramMolecule, true);
            }
        }

        #endregion

        #region Lumnosity

        /// <summary>
        /// As with every quantity, the registered name here must match the suffixes of its two
        /// IsVisible getters character for character.
        /// </summary>
        public static readonly DependencyProperty LumnosityProperty = DependencyProperty.RegisterAttached("Lumnosity", typeof(double), typeof(PhysicalDimensionControl), new PropertyMetadata(0.0D, OnPropertyChanged));

        public double Lumnosity
        {
            get
            {
                return (double)GetValue(LumnosityProperty);
            }

            set
            {
                SetValue(LumnosityProperty, value);
            }
        }

        public bool IsVisibleLumnosity
        {
            get
            {
                return this.GetVisibilityValue(this.Lumnosity);
            }
        }

        public bool IsVisibleUnitLumnosity
        {
            get
            {
                return this.GetVisibilityValue(this.Lumnosity, true);
            }
        }

        #endregion

        /// <summary>
        /// Plain CLR property that raises no notification. Flags bound through it are re-read only
        /// when some quantity next changes, yet it decides how every unit flag reads the sign.
        /// </summary>
        public QuotientTermeType QuotientTerme
        {
            get
            {
                return quotientTerme;
            }

            set
            {
                quotientTerme = value;
            }
        }

        public PhysicalDimensionControl()
        {
            this.InitializeComponent();

            this.unitValues = new Dictionary<string, double>();
        }

        /// <summary>
        /// With unit false, it tells whether the number is shown: any value whose magnitude is not
        /// exactly 1. With unit true, it tells whether the quantity belongs to this side: positive
        /// in Dividend mode, negative otherwise, and 0 on neither side. Example: Time = -2 in
        /// Dividend mode gives number true and unit false; in the other mode both are true.
        /// </summary>
        private bool GetVisibilityValue(double value, bool unit = false)
        {
            if (unit)
            {
                return (!this.QuotientTerme.Equals(QuotientTermeType.Dividend) && value < 0) || (this.QuotientTerme.Equals(QuotientTermeType.Dividend) && value > 0);
            }

            return Math.Abs(value) != 1.0;
        }

        #region PropertyChanged

        /// <summary>
        /// Instance helper the static callback uses to raise notifications; it shares the
        /// callback's name but has a different signature.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Stores the new value first, so the fraction-wide getters that bindings re-read already
        /// see it. Then it raises the quantity itself and its two flags, built from the registered
        /// name. Both fraction-wide flags follow, since any single change can alter them.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PhysicalDimensionControl control)
            {
                string propertyName = e.Property.Name;
                control.unitValues[propertyName] = (double)e.NewValue;

                control.OnPropertyChanged(propertyName);
                control.OnPropertyChanged("IsVisibleUnit" + propertyName);
                control.OnPropertyChanged("IsVisible" + propertyName);
                control.OnPropertyChanged("IsVisibleSingleDividend");
                control.OnPropertyChanged("IsVisibleFractionLine");
            }
        }

        #endregion
    }
}
