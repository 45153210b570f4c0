/*
 * Supplies two WPF display converters. DefaultValueConverter prefixes a value with an asterisk
 * when it equals its default. HtmlTrimConverter removes paragraph tags from text.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.Measurement;

    public class DefaultValueConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding order is current value first, then default. Values that are not strings
            // become null, so two nulls count as equal and give "*".
            string currentValue = value[0] as string;
            string defaultValue = value[1] as string;

            if (defaultValue == currentValue)
            {
                // For example, current "5" with default "5" gives "*5". Current "5" with default
                // "7" gives "5".
                return string.Format("*{0}", currentValue);
            }
            else
            {
                return string.Format("{0}", currentValue);
            }
        }

        /// <summary>
        /// Returning null makes the binding one-way, so the marked text is never parsed back.
        /// </summary>
        public object[] ConvertBack(object value, System.Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion IMultiValueConverter Members
    }

    public class HtmlTrimConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Handles convert call
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string data = value as string;
            if (data != null)
            {
                // Only the exact lowercase tags "<p>" and "</p>" are removed. "<P>", tags with
                // attributes and any other markup stay as they are. Input that is not a string
                // comes back as null.
                data = data.Replace("<p>", "");
                data = data.Replace("</p>", "");
            }

            return data;
        }

        /// <summary>
        /// Handles convert back call
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Passes the string back unchanged and does not restore the paragraph tags that
            // Convert removed.
            string converterToHtmlValue = value as string;
            return converterToHtmlValue;
        }

        #endregion
    }
}
