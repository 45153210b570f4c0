/*
 * Hides an element whose bound value is null by returning Collapsed, so it takes no layout space.
 * Any non-null value gives Visible, and converting back throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Ixrano.Sdp.ECU.UI
{
    public sealed class NullToCollapsedConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
