/*
 * Shows any bound value as its ToString text for one-way bindings; a null value throws, and
 * converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace Ixrano.Sdp.ECU.UI
{
    public class FpTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
