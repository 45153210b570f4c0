/*
 * Turns a bound boolean into a WPF Visibility for one-way bindings: true gives Visible and false
 * gives Collapsed, so a hidden element takes no layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Ixrano.Sdp.Product.UI
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null source shows the element, but any non-null value that is not a bool counts as
            // false and collapses it.
            if (value == null)
            {
                return Visibility.Visible;
            }

            bool val = false;

            if (value is bool)
            {
                val = (bool)value;
            }
            else if (value is bool?)
            {
                val = ((bool?)value).Value;
            }

            return val ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception();
        }
    }
}
