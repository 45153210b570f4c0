/*
 * Shows any bound value as its ToString text. The value must not be null, and converting back is
 * not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixrano.Sdp.ECU.UI
{
    public class FpStatusConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
