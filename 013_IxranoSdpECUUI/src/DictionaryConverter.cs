/*
 * Looks up a dictionary entry for a multi-binding, with the dictionary as the first value and the
 * key as the second. Anything other than exactly two non-null values gives null, as does any
 * exception from the cast or the lookup; converting back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Collections;

namespace Ixrano.Sdp.ECU.UI
{
    public class DictionaryConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object returnValue;
            if ((values != null) && (values.Length == 2) && (values[0] != null) && (values[1] != null))
            {
                try
                {
                    returnValue = ((IDictionary)values[0])[values[1]];
                }
                catch
                {
                    returnValue = null;
                }
            }
            else
            {
                return null;
            }
            return returnValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
