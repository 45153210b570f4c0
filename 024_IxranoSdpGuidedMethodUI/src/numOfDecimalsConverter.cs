/*
 * Rounds a bound double to the number of decimals given as the converter parameter, doing the same
 * in both directions so that values typed back into the target are rounded before they reach the
 * source.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.GuidedMethod.UI
{
    public class numOfDecimalsConverter : IValueConverter
    {
        #region IValueConverter members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if( value != null && parameter != null )
            {
                double input = Double.NaN;
                // A value that is not a double stays NaN and is passed on unrounded; a missing
                // value or parameter also gives NaN, and a parameter that is not a boxed int keeps
                // 4 decimals.
                if( value is double  )
                {
                    input = (double)value;
                }

                int numOfDecimals = 4;

                if( parameter is int )
                {
                    numOfDecimals = (int) parameter;
                }
                double output = Double.NaN;
                // Double.Equals, unlike ==, treats NaN as equal to itself, so this test does skip
                // NaN. E.g. 3.14159 with parameter 2 becomes 3.14.
                if( !input.Equals( Double.NaN ) )
                {
                    // Math.Round accepts 0 to 15 decimals; any other count throws.
                    output = Math.Round( input, numOfDecimals );
                }
                return output;

            }
            else
            {
                return Double.NaN;
            }
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            if( value != null && parameter != null )
            {
                double input = Double.NaN;
                if( value is double  )
                {
                    input =   (double)value;
                }

                int numOfDecimals = 4;

                if( parameter is int )
                {
                    numOfDecimals = (int) parameter;
                }
                double output = Double.NaN;
                if( !input.Equals( Double.NaN ) )
                {
                    output = Math.Round( input, numOfDecimals );
                }
                return output;

            }
            else
            {
                return Double.NaN;
            }
        }
        #endregion
    }
}
