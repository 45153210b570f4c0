/*
 * A one-way WPF binding converter that hides an element when a count is zero and shows it for any
 * other number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Product.UI
{
    public class CountToVisibilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is read through its text form, so any type whose ToString gives an integer
            // works, and anything else makes int.Parse throw.
            int count = int.Parse(value.ToString());
            // Hidden, not Collapsed, so the element keeps its layout space while invisible.
            if (count == 0)
                return Visibility.Hidden;
            else
                return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
