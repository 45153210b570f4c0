/*
 * Returns a value written back from the binding target unchanged, so edits reach the source
 * without conversion.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public partial class MeasurementValueConverter : IValueConverter
    {
        #region IValueConverter members

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        #endregion
    }
}
