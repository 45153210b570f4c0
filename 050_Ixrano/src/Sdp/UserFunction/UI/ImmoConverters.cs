using System;
using System.Windows;
using System.Windows.Data;

namespace Ixrano.Sdp.UserFunction.UI
{
    /// <summary>
    /// Display converter for the immobilizer setting names; names with no matching resource string
    /// fall back to the raw name.
    /// </summary>
    public class ImmoNameConverter : IValueConverter
    {
        public static ResourceDictionary Resources { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retVal = value != null ? Resources[value] as string : null;
            return retVal ?? value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Display converter for the immobilizer status keys; keys with no matching resource string
    /// fall back to the raw key.
    /// </summary>
    public class ImmoStatusConverter : IValueConverter
    {
        public static ResourceDictionary Resources { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retVal = value != null ? Resources[value] as string : null;
            return retVal ?? value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
