/*
 * Formats an IO's current value as display text, choosing the format from the runtime type of its
 * user data. As a multi-binding converter it takes the IO from the second bound value, and
 * IoLogger calls GetConvertedValueAsString directly for each logged sample. Int and decimal values
 * go through the measurement unit conversion first; decimal places come from the IO's read
 * services.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Ixrano.Sdp.Ecu.Enterprise;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.Measurement.Facade;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Product.UI
{
    public class MeasurementValueConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return value;

            string convertedValue = string.Empty;
            
            int itemCount = value.Length;

            // Fewer than two bound values, or a second value that is not an IO, gives an empty
            // string; the first bound value is never read here.
            if (itemCount < 2)
            {
                return convertedValue;
            }

            IIO iio = value[1] as IIO;
            if (iio == null)
            {
                return convertedValue;
            }
            
            try
            {
                convertedValue = GetConvertedValueAsString(iio);
                return convertedValue;
            }
            catch (Exception ex)
            {
                // If conversion throws, a warning is logged and the raw unit text from the IO's
                // user data is shown in place of a value.
                Log.WriteWarningLogEvent(string.Format("MeasurementValueConverter::Convert(), IO Name: {0}, with PhysicalQuantity: '{1}' does not contain Unit: '{2}', Exception '{3}'", iio.Io.Name, iio.Io.PhysicalQuantity, iio.SdpUserData.UserData.Unit, ex.Message));
            }
            return iio.SdpUserData.UserData.Unit;
        }


        internal string GetConvertedValueAsString(IIO iio)
        {
            string convertedValue = string.Empty;
            // The branches are checked in order and the first matching user-data type wins; a type
            // that none of them match gives an empty string.
            if (iio.SdpUserData is SdpUserDataInt)
            {
                SdpUserDataInt value = (iio.SdpUserData as SdpUserDataInt);
                // Converts the raw integer between iio.Unit and iio.ScommUnit before turning it
                // into text.
                convertedValue = Ixrano.Sdp.Measurement.Factory.Convert(value.Value, iio.Unit, iio.ScommUnit).ToString();
            }
            else if (iio.SdpUserData is SdpUserDataDecimal)
            {
                SdpUserDataDecimal value = (iio.SdpUserData as SdpUserDataDecimal);
                decimal convertedDecimal = Ixrano.Sdp.Measurement.Factory.Convert(value.Value, iio.Unit, iio.ScommUnit);
                int decimalPlaces = 0;

                // Decimal places are looked up only for read-only IOs; IOs that are also
                // controlled keep 0, so they show whole numbers.
                if (value.IsRead && !value.IsControl)
                {
                    // Get number of decimal places from readPin, readCANParameter or readValue
                    foreach (Ixrano.Sdp.Ecu.Facade.Resource.IIOService service in iio.Io.IOServiceList)
                    {
                        if (service.CommandId.Equals("readPin", StringComparison.OrdinalIgnoreCase) || service.CommandId.Equals("readCANParameter", StringComparison.OrdinalIgnoreCase) || service.CommandId.Equals("readValue", StringComparison.OrdinalIgnoreCase))
                        {
                            // Among the readPin, readCANParameter and readValue services, the last
                            // one with a non-zero DecimalPlaces sets the precision.
                            if (service.DecimalPlaces != 0)
                                decimalPlaces = service.DecimalPlaces;
                        }
                    }
                }

                // Builds a fixed-point format such as "F2", so 12.3456 becomes "12.35"; the
                // decimal separator follows the current culture.
                convertedValue = convertedDecimal.ToString(string.Format("F{0:D}", decimalPlaces));
            }
            else if (iio.SdpUserData is SdpUserDataBool)
            {
                SdpUserDataBool value = (iio.SdpUserData as SdpUserDataBool);
                // Bool values become "True" or "False".
                convertedValue = value.Value.ToString();
            }
            else if (iio.SdpUserData is SdpUserDataEnum)
            {
                SdpUserDataEnum value = (iio.SdpUserData as SdpUserDataEnum);
                convertedValue = value.Value;
            }
            else if (iio.SdpUserData is SdpUserDataString)
            {
                SdpUserDataString value = (iio.SdpUserData as SdpUserDataString);
                convertedValue = value.Value;
            }
            else if (iio.SdpUserData is SdpUserDataByteVector)
            {
                // Byte vectors return the user data object's own ToString text, without unit
                // conversion.
                return iio.SdpUserData.ToString();
            }
            return convertedValue;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning null means no values are converted back to the bound sources.
            return null;
        }

        #endregion
    }
}
