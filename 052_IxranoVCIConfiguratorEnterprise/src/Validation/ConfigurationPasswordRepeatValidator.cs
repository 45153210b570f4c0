namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    internal class ConfigurationPasswordRepeatValidator: IStringValidator
    {
        private IStringComparer _passwordComparer;

        public ConfigurationPasswordRepeatValidator(IStringComparer passwordComparer)
        {
            _passwordComparer = passwordComparer;
        }

        public bool Validate(string str)
        {          
            // Returns false if str is null; the comparison is ordinal and case sensitive against the
            // comparer's current string.
            return str != null && str.Equals(_passwordComparer.GetString());
        }

    }
}
