/*
 * Scales a bound double by a percentage given as the converter parameter and returns the product,
 * one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class DynamicItemBindingConverter : IValueConverter
    {

        #region IValueConverter members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Either input null yields 0.0; a non-double value falls back to 1, so the result is
            // then the factor divided by 100.
            if( value != null && parameter != null )
            {
                double returnValue = 1;

                if( value is double  )
                {
                    returnValue = (double) value;
                }

                int factor = 1;

                // Only a boxed int is used, so a string parameter leaves the factor at 1. E.g.
                // value 200 with parameter 50 gives 200 * 0.5 = 100.
                if( parameter is int )
                {
                    factor = (int) parameter;
                }

                double  factorAsDouble =  ( (double) factor ) / 100.0;

                double final = returnValue * factorAsDouble; 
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
