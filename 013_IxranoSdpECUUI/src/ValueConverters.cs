/*
 * Supplies two WPF multi-value display converters. DvConverter marks a value that equals its
 * default with a leading asterisk. DecimalValueConverter formats a decimal to a given number of
 * places.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Windows.Data;

    public class DvConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding order is current value then default. Values that are not strings become
            // null, so two nulls count as equal and show "*".
            string currentValue = value[0] as string;
            string defaultValue = value[1] as string;

            if (defaultValue == currentValue)
            {
                return string.Format("*{0}", currentValue);
            }
            else
            {
                return string.Format("{0}", currentValue);
            }
        }

        public object[] ConvertBack(object value, System.Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion IMultiValueConverter Members
    }

    public class DecimalValueConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var v = value[0];
                // value[1] must be a boxed long. Any other boxed type fails to unbox and ends in
                // the catch, which gives an empty string.
                long dP = (long)value[1];

                string typeName = v.GetType().Name;
                switch (typeName)
                {
                    case "Decimal":
                        // For example, 2.5m with 3 places gives "2.500". Values that are not
                        // decimal are shown with their own ToString.
                        return ((decimal)v).ToString("F" + dP.ToString());
                    default:
                        return v.ToString();
                }
            }
            catch (Exception)
            {
                // A null first value, a bad cast or a missing array entry all show as an empty
                // string instead of throwing.
                return string.Empty;
            }                       
        }

        /// <summary>
        /// Returning null makes this binding one-way.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion IMultiValueConverter Members
    }
}
