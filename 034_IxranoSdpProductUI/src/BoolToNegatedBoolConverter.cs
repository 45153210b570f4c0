/*
 * A one-way WPF binding converter that turns a bool into its opposite; a binding that writes back
 * gets no value from it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Product.UI
{
    public class BoolToNegatedBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        ///<summary>
        ///Convert value
        ///</summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast requires a real bool, so a null or non-bool binding value throws
            // here instead of being treated as false.
            bool bValue = (bool)value;
            return !bValue;
        }


        ///<summary>
        ///Convert back value
        ///</summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning UnsetValue tells WPF binding that no value is written back to the source.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
