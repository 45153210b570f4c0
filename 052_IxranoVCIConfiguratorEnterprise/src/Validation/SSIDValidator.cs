using System.Text.RegularExpressions;

namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    /// <summary>
    /// Validator class used to validate the SSID string the user wants to
    /// enter for a VCI.
    /// </summary>
    internal class SSIDValidator: IStringValidator
    {
        /// <summary>
        /// Accepts 1 to 32 characters, each a printable ASCII character or one in U+0080 to U+00FF;
        /// null and empty strings fail.
        /// </summary>
        readonly Regex _regex = new Regex(@"\A[\u0020-\u007E\u0080-\u00FF]{1,32}\Z");
        public bool Validate(string str)
        {
            if (str == null || !_regex.IsMatch(str))
            {
                return false;
            }
            return true;
        }
    }
}
