/*
 * Scales a bound double by a percentage from the converter parameter and then subtracts a fixed
 * 16, one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class DynamicLabelBindingConverter : IValueConverter
    {
        #region IValueConverter members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or parameter gives 0.0 with no offset; a non-double value counts as 1
            // and a non-int parameter as factor 1.
            if (value != null && parameter != null)
            {
                double returnValue = 1;

                if (value is double)
                {
                    returnValue = (double)value;
                }

                int factor = 1;

                if (parameter is int)
                {
                    factor = (int)parameter;
                }

                double factorAsDouble = ((double)factor) / 100.0;

                // E.g. value 200 and parameter 50 give 200 * 0.5 - 16 = 84.
                double final = returnValue * factorAsDouble - 16;
                return final;

            }
            else
            {
                return 0.0;
            }
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
