/*
 * Pairs a named string value with the validator meant to check it and with flags recording whether
 * checking or saving it failed.
 */
namespace Ixrano.VCIConfigurator.Enterprise.Validation
{
    internal class ValidatableProperty
    {
        public ValidatableProperty(string name, IStringValidator validator)
        {
            Name = name;
            Validator = validator;
            Value = null;

            HasSaveError = false;
            HasValidationError = false;
        }

        public string Name { get; set; }

        public string Value { get; set; }
        public bool HasSaveError { get; set; }
        public bool HasValidationError { get; set; }
        /// <summary>
        /// The constructor clears both flags, so a new property reports valid before any check
        /// runs.
        /// </summary>
        public bool IsValid { get { return !HasSaveError && !HasValidationError; } }

        public IStringValidator Validator { get; set; }
    }
}
