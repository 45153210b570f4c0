using System.Text.RegularExpressions;

namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    /// <summary>
    /// Validator class used to validate the WPA string the user wants to
    /// enter for a VCI.
    /// </summary>
    internal class WPAValidator: IStringValidator
    {
        /// <summary>
        /// Accepts exactly 64 hex digits in either case, so a 63 or 65 digit key fails.
        /// </summary>
        Regex regex = new Regex(@"\A[0-9A-Fa-f]{64}\Z");
        public bool OverrideValidationAndAlwaysReturnTrue { private get; set; }
        public bool Validate(string str)
        {
            // When set, every input passes, null included, before the pattern is checked.
            if (OverrideValidationAndAlwaysReturnTrue)
            {
                return true;
            }
            if (str == null || !regex.IsMatch(str))
            {
                return false;
            }
            return true;
        }
    }
}
