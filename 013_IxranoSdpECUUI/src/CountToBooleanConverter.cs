/*
 * Turns a count into a flag for bindings: zero gives false and any other int, negatives included,
 * gives true. The value must be a boxed int or the cast throws; converting back always throws.
 */
using System;
using System.Windows.Data;

namespace Ixrano.Sdp.ECU.UI
{
    public class CountToBooleanConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int count = (int)value;
            if (count == 0)
            {
                return false;
            }

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception();
        }

    }
}
