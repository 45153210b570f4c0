/*
 * Turns a count into a visibility for data binding: zero collapses the element, any other number
 * shows it, and converting back yields no value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixrano.Sdp.Job.UI
{
    public class CountToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is parsed from its text form, so null or non-numeric input throws.
            int temp = Int32.Parse(value.ToString());

            if (temp == 0)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
