using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;
using System.Windows.Automation;

namespace Ixrano.Sdp.Job.UI
{
    /// <summary>
    /// Converts from null to an empty image.
    /// </summary>
    public class NullToImage : IValueConverter
    {
        /// <summary>
        /// Returns the image to use depending on the input value.
        /// If value is null, an ImageSource that displays nothing is returned.
        /// If value is not null, the input value is returned unchanged.
        /// </summary>
        /// <param name="value">The value to convert to an ImageSource.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The input value, or an image that displays nothing.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // if input value == empty/hide then change to a user invisible image = nothing
            if (value == null)
            {
                // An empty DrawingImage is a valid ImageSource with no content, so an Image bound
                // to a null value renders nothing instead of failing the binding.
                return new DrawingImage();
            }
            // Any non-null value passes through untouched, so the bound value must already be
            // something the target property accepts.
            return value;
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The value that has been produced by the target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Never returns.</returns>
        public object ConvertBack(object value, Type targetType, object parameter,
                    System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings may use this converter; a two-way binding throws here on every
            // write back.
            throw new Exception();
        }
    }
}
