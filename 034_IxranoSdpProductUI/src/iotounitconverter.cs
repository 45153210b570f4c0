/*
 * A WPF binding converter that takes an element, reads the IO in its DataContext and returns that
 * IO's display unit. Each missing link along the way gives an empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Ixrano.Sdp.Ecu.Facade;
using System.Windows.Controls;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Product.UI
{
    public class IoToUnitConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            // The binding passes the element itself, not the IO, so the IO is found through its
            // DataContext.
            FrameworkElement sc = value as FrameworkElement;
            if (sc == null)
                return string.Empty;

            object obj = sc.DataContext;
            if (obj == null)
                return string.Empty;


            IIO iio = obj as IIO;
            if (iio == null)
                return string.Empty;
            try
            {
                string unit = iio.Unit.NamePresentation;
                // A unit shown as "-" means no unit, so an empty string is displayed.
                if (unit.Equals("-"))
                    return string.Empty;
                return unit;
            }
            catch (Exception ex)
            {
                // If reading the unit throws, a warning with the IO name, physical quantity and
                // raw unit is logged and the raw unit text from the IO's user data is shown
                // instead.
                Log.WriteWarningLogEvent(string.Format("IoToUnitConverter::Convert(), IO Name: {0}, with PhysicalQuantity: '{1}' does not contain Unit: '{2}', Exception '{3}'", iio.Io.Name, iio.Io.PhysicalQuantity, iio.SdpUserData.UserData.Unit, ex.Message));
            }
            return iio.SdpUserData.UserData.Unit;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
