/*
 * Parses decimals with a period as the decimal separator whatever the current culture, and reports
 * failure without throwing.
 */
using System;
using System.Globalization;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    class SdpConvert
    {
        private static readonly NumberFormatInfo _numInfo = new NumberFormatInfo { NumberDecimalSeparator = "." };

        /// <summary>
        /// Any parse failure yields 0, so a bad string and "0" give the same result.
        /// </summary>
        public static decimal ToDecimal(string value)
        {
            try
            {
                return Convert.ToDecimal(value, _numInfo);
            }
            catch( Exception )
            {
                return 0;
            }
        }

        /// <summary>
        /// NumberStyles.Float also accepts exponents, so "1.5e3" gives 1500. On failure d is 0 and
        /// false is returned.
        /// </summary>
        public static bool ToDecimal(string value, out decimal d)
        {
            d = 0;
            try
            {
                return Decimal.TryParse(value, NumberStyles.Float, _numInfo, out d);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
