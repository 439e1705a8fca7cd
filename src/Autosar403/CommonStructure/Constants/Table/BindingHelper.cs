/*
 * Adds an attached "Path" property to DevExpress grid columns, so that a column's binding can be
 * given as a plain string, for example from a BindingColumn. Setting the property builds a two-way
 * binding that also reports the bound object's data errors.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants.Table
{
    public static class BindingHelper
    {
        /// <summary>
        /// Null, empty or whitespace paths leave any existing binding in place. The callback casts
        /// the target to GridColumn, so the property is only meant for grid columns, as GetPath and
        /// SetPath show.
        /// </summary>
        public static readonly DependencyProperty PathProperty =
            DependencyProperty.RegisterAttached(
                "Path",
                typeof(string),
                typeof(BindingHelper),
                new PropertyMetadata(delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // Set binding only if path isn't empty
                    if (!string.IsNullOrWhiteSpace(e.NewValue as string))
                    {
                        // ReSharper disable once PossibleInvalidCastException
                        ((GridColumn)d).Binding = new Binding((string)e.NewValue)
                        {
                            Mode = BindingMode.TwoWay,
                            ValidatesOnDataErrors = true,
                        };
                    }
                }));

        public static string GetPath(GridColumn obj)
        {
            return (string) obj.GetValue(PathProperty);
        }

        public static void SetPath(GridColumn obj, string value)
        {
            obj.SetValue(PathProperty, value);
        }
    }
}
