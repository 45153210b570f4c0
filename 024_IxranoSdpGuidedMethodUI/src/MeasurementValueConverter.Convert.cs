using System;
using System.Globalization;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public partial class MeasurementValueConverter
    {
        /// <summary>
        /// Shows a measured value as its text; no value shows nothing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : value.ToString();
        }
    }
}
