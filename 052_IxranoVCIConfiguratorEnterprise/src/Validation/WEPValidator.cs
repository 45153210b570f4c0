using System.Text.RegularExpressions;

namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    /// <summary>
    /// Validator class used to validate the WEP string the user wants to
    /// enter for a VCI.
    /// </summary>
    internal class WEPValidator: IStringValidator
    {
        /// <summary>
        /// A 64 bit key is 10 hex digits and a 128 bit key is 26; IsWEP128 picks which length is
        /// required.
        /// </summary>
        Regex _regexWEP64 = new Regex(@"\A[0-9A-Fa-f]{10}\Z");
        Regex _regexWEP128 = new Regex(@"\A[0-9A-Fa-f]{26}\Z");
        public bool IsWEP128 { get; set; }
        public bool OverrideValidationAndAlwaysReturnTrue { private get; set; }
        public bool Validate(string str)
        {
            // When set, every input passes, null included, whatever IsWEP128 is.
            if (OverrideValidationAndAlwaysReturnTrue)
            {
                return true;
            }
            var regex = IsWEP128 ? _regexWEP128 : _regexWEP64;
            if (str == null || !regex.IsMatch(str))
            {
                return false;
            }
            return true;
        }
    }
}
