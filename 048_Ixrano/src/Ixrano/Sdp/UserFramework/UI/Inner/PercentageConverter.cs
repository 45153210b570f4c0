namespace Ixrano.Sdp.UserFramework.UI.Inner
{
    using System;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Converter to present the ProgressBar Progress value as a percentage in string format
    /// </summary>
    public class PercentageConverter : IValueConverter
    {
        /// <summary>
        /// Converting the ProgressBar Progress value to percentage format
        /// </summary>
        /// <param name="value">Value from the binding source</param>
        /// <param name="targetType">The type of the binding target property</param>
        /// <param name="parameter">The converter parameter to use</param>
        /// <param name="culture">The culture to use in the converter</param>
        /// <returns>string in percentage format with % as sign example: 75%.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here. The text follows the thread's current culture rather than
            // the culture parameter, so 75.5 becomes "75.5%".
            string res = value.ToString();
            return res += "%";
        }

        /// <summary>
        /// Values that have been put in a certain format in the view/viewmodel are not converted back to their underlying values.
        /// </summary>
        /// <param name="value">Values that are set in the binding target property</param>
        /// <param name="targetType">The type to convert to</param>
        /// <param name="parameter">The converter parameter to use</param>
        /// <param name="culture">The culture to use in the converter</param>
        /// <returns>null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way in use, so no value is converted back.
            return null;
        }
    }
}
