/*
 * WPF binding converter that shows a string holding only a hyphen as empty text and passes every
 * other value through unchanged in both directions.
 */
using System;

namespace Ixrano.Sdp.Product.UI
{
    public class MeasurementUnitConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ordinal comparison matches only the exact string "-"; non-strings never match.
            if(value is string && string.Compare((string)value, @"-", StringComparison.Ordinal)==0)
            {
                return string.Empty;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
