/*
 * Accepts a password of 1 to 31 characters, each a printable ASCII character from space to tilde
 * or in the range U+0080 to U+00FF.
 */
using System.Text.RegularExpressions;

namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    class VCIPasswordValidator : IStringValidator
    {
        private readonly Regex _regex = new Regex(@"^[\u0020-\u007E\u0080-\u00FF]{1,31}$");

        public bool Validate(string str)
        {
            // Null is rejected first because Regex.IsMatch throws on a null input.
            if (str == null)
            {
                return false;
            }

            Regex regex = _regex;
            if (!regex.IsMatch(str))
            {
                return false;
            }

            return true;
        }
    }
}
