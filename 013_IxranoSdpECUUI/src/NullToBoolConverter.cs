/*
 * Reports whether a bound value is missing: null gives true, and any other object, including false
 * or zero, gives false. Converting back throws.
 */
using System;
using System.Windows.Data;

namespace Ixrano.Sdp.ECU.UI
{
    public sealed class NullToBoolConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
