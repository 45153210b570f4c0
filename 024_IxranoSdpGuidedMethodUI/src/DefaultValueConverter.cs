/*
 * Formats the default value for display, with an asterisk in front when the actual value equals
 * it; the first bound value is the default and the second is the actual value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class DefaultValueConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            string defaultValue = value[0] as string;
            string actualValue = value[1] as string;
            
            // E.g. default "5" with actual "5" gives "*5", and with actual "7" gives "5".
            if(actualValue == defaultValue)
            {
                return string.Format("*{0}",defaultValue);
            }
            else
            {
                return string.Format("{0}",defaultValue);
            }
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
