/*
 * Makes a WPF value converter that shows a double as its absolute value and passes values back
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Units
{
    public class AbsValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                Double x = (double)value;
                return Math.Abs(x);
            }
            // Any value that is not a double, null included, becomes the boxed integer 0 rather
            // than a double.
            return 0;
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
