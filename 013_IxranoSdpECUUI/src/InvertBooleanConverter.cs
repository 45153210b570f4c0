/*
 * Negates a bound boolean in one direction. The value must be a boxed bool, since the cast fails
 * on anything else, and converting back throws.
 */
using System;
using System.Windows.Data;

namespace Ixrano.Sdp.ECU.UI
{
    public sealed class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !((bool) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
