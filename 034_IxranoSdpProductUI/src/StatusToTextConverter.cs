using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixrano.Sdp.Product.UI
{
    /// <summary>
    /// Shows a progress status as the text the view (the converter parameter) holds under that key;
    /// a status without a text is shown as it is.
    /// </summary>
    class StatusToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string status = value as string;
            FrameworkElement view = parameter as FrameworkElement;
            if (status == null || view == null)
            {
                return status;
            }
            return view.TryFindResource(status) as string ?? status;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
