using System;
using System.Globalization;
namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    /// <summary>
    /// Validator class used to validate the IP string the user wants to
    /// enter for a VCI.
    /// </summary>
    internal class IPAddressValidator: IStringValidator
    {
        public bool Validate(string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return false;
            }

            const int imaxIPAddressDigitsCount = 4;
            // Exactly four dot separated parts are required, so "1.2.3" and "1.2.3.4.5" both fail.
            var strSplitted = str.Split('.');
            if (strSplitted.Length != imaxIPAddressDigitsCount)
            {
                return false;
            }
            
            int result;
            // Parts are parsed with the current culture and a leading sign is allowed, so "+1" and
            // "-0" pass, while an empty part such as in "1..2.3" fails.
            return Array.TrueForAll(strSplitted, sStr => int.TryParse(sStr, NumberStyles.Integer,
                CultureInfo.CurrentCulture.NumberFormat, out result) && result >= 0 && result <= 255);
        }
    }
}
