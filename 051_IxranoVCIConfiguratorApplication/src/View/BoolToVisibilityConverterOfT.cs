/*
 * Maps true to the first value of T, and false, null or any non-bool to the second. ConvertBack
 * returns true only for a T equal to the true value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixrano.VCIConfigurator.Application.View
{
    /// <summary>
    /// Converts a bool to one of two values of T, and back.
    /// </summary>
    public class BoolToVisibilityConverter<T> : IValueConverter
    {
        private readonly T _trueValue;
        private readonly T _falseValue;

        public BoolToVisibilityConverter(T trueValue, T falseValue)
        {
            _trueValue = trueValue;
            _falseValue = falseValue;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? _trueValue : _falseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value, including null, converts back to false.
            return value is T && Equals((T)value, _trueValue);
        }
    }
}
