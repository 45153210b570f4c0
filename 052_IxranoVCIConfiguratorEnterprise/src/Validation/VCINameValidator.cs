using System.Text.RegularExpressions;

namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    /// <summary>
    /// Validator class used to validate the VCI name string the user wants to
    /// enter for a VCI.
    /// </summary>
    internal class VCINameValidator: IStringValidator
    {
        /// <summary>
        /// Allows 1 to 31 characters from printable ASCII or U+0080 to U+00FF, one fewer than an
        /// SSID.
        /// </summary>
        readonly Regex _regex1To31WritableChars = new Regex(@"\A[\u0020-\u007E\u0080-\u00FF]{1,31}\Z");
        /// <summary>
        /// Unanchored, so one ASCII letter or digit anywhere is enough; a name of only spaces or
        /// symbols fails.
        /// </summary>
        readonly Regex _regexAtLeastOneLetterOrOneNumeral = new Regex(@"[0-9A-Za-z]");
        public bool Validate(string str)
        {
            if (str == null || !_regex1To31WritableChars.IsMatch(str) || !_regexAtLeastOneLetterOrOneNumeral.IsMatch(str))
            {
                return false;
            }
            return true;
        }
    }
}
