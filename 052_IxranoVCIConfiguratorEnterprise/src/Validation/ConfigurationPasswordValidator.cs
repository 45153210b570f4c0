using System.Text.RegularExpressions;

namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    /// <summary>
    /// Validator class used to validate the configuration password the user wants to
    /// enter for a VCI.
    /// </summary>
    internal class ConfigurationPasswordValidator: IStringValidator
    {
        /// <summary>
        /// Allows 4 to 31 characters from printable ASCII or U+0080 to U+00FF.
        /// </summary>
        readonly Regex _regexFourTo31WritableAsciiChars = new Regex(@"\A[\u0020-\u007E\u0080-\u00FF]{4,31}\Z");
        /// <summary>
        /// Lookaheads require at least one digit and one ASCII letter, so "abcd" fails and "abc1"
        /// passes.
        /// </summary>
        readonly Regex _regexAtLeastOneNumericAndOneLetter = new Regex(@"^(?=.*\d)(?=.*[a-zA-Z]).*$");

        public bool Validate(string str)
        {
            if (str == null || !_regexFourTo31WritableAsciiChars.IsMatch(str) || !_regexAtLeastOneNumericAndOneLetter.IsMatch(str))
            {
                return false;
            }
            return true;
        }
    }
}
