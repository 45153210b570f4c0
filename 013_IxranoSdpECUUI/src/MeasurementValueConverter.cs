/*
 * Converts an SdpFp parameter into a display value in the parameter's target unit. It reads the
 * stored enterprise value and converts it from Unit to ScommUnit with the measurement factory.
 * Int-based values come back as numbers, and decimal-based values come back as strings fixed to
 * the parameter's decimal places. Inputs it cannot convert are returned unchanged.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Text;
    using System.Windows.Data;
    using Ixrano.Sdp.Measurement;


    public class MeasurementValueConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not an SdpFp, including null, shows as an empty string.
            SdpFp m_sdpFp = value as SdpFp;
            if (m_sdpFp == null)
            {
                return string.Empty;
            }

            var refEnt = m_sdpFp.Enterprise;
            // This reads the stored Enterprise value, not any pending edit.
            switch (refEnt.Type)
            {
                case Ecu.Facade.FpType.Int:
                    // Int results are returned as boxed longs, not strings, so the binding's own
                    // formatting applies to them.
                    long i = ((Ecu.Facade.ISdpFpInt)refEnt).Value;
                    long ii = Ixrano.Sdp.Measurement.Factory.Convert(i, refEnt.Unit, refEnt.ScommUnit);
                    return ii;
                case Ecu.Facade.FpType.Float:
                    decimal d = ((Ecu.Facade.ISdpFpDecimal)refEnt).Value;
                    decimal dd = Ixrano.Sdp.Measurement.Factory.Convert(d, refEnt.Unit, refEnt.ScommUnit);
                    // With DecimalPlaces 2, the format string is "F2", and a converted 3.14159
                    // becomes "3.14".
                    string f = dd.ToString(string.Format("F{0:D}", ((Ecu.Facade.ISdpFpDecimal)refEnt).DecimalPlaces));
                    return f;
                case Ecu.Facade.FpType.IntExtraEnum:
                    var ieEnt = (Ecu.Facade.ISdpFpIntExtraEnum)refEnt;
                    if (ieEnt.IsValue)
                    {
                        long extra = ieEnt.Value;
                        long ei = Ixrano.Sdp.Measurement.Factory.Convert(extra, refEnt.Unit, refEnt.ScommUnit);
                        return ei;
                    }
                    // An extra-enum parameter that is not currently holding a numeric value falls
                    // through and returns the original object.
                    break;
                case Ecu.Facade.FpType.FloatExtraEnum:
                    var dEnt = (Ecu.Facade.ISdpFpDecimalExtraEnum)refEnt;
                    if (dEnt.IsValue)
                    {
                        decimal extraDec = dEnt.Value;
                        decimal dec = Ixrano.Sdp.Measurement.Factory.Convert(extraDec, refEnt.Unit, refEnt.ScommUnit);
                        string decStr = string.Format("F{0:D}", dEnt.DecimalPlaces);
                        string extraf = dec.ToString(decStr);
                        return extraf;
                    }
                    break;
            }

            // Bool, Enum and any other type are returned untouched.
            return value;
        }

        /// <summary>
        /// The value is passed back as is, without converting the unit in reverse.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }
}
