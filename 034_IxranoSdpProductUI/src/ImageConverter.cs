using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Converter class to change the binding of string object to binding of Bitmap object.
    /// </summary>
    public class ImageConverter : IValueConverter
    {
        /// <summary>
        /// Empty or missing image sources become an empty DrawingImage, so the bound image shows
        /// nothing instead of failing to bind. Any other value is passed through unchanged.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string stringValue = value as string;

            if ((value == null) || (stringValue == ""))
            {
                return new DrawingImage();//Non-Binding image expected return if no image could be retrieved
            }
            return value;
        }

        /// <summary>
        /// One-way converter; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception();
        }
    }
}
