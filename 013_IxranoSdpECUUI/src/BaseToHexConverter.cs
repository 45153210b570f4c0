/*
 * Turns an integer base into a boolean for WPF bindings: true only when the value is the int 16,
 * and false for null, any other number or any non-int value; converting back throws.
 */
using System;
using System.Windows.Data;

namespace Ixrano.Sdp.ECU.UI
{
    public sealed class BaseToHexConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is int)
            {
                return (int) value == 16;
            }
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
