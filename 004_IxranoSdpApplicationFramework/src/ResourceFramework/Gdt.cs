/*
 * Holds one attribute's text and parses it only on request with the invariant culture, so "1.5"
 * reads the same under every locale; text that does not parse gives null instead of an exception.
 */
using System.Globalization;

namespace Ixrano.Sdp.ResourceFramework
{
    internal class Gdt : IGDT
    {
        private readonly string _value;

        public Gdt(string name, string value)
        {
            Name = name;
            // A null value becomes empty, so ToString never returns null and the parsers see ""
            // and give null.
            _value = value ?? string.Empty;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return _value;
        }

        public long? ToLong()
        {
            long value;
            return long.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (long?)null;
        }

        public double? ToDouble()
        {
            double value;
            return double.TryParse(_value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }

        public bool? ToBool()
        {
            bool value;
            return bool.TryParse(_value, out value) ? value : (bool?)null;
        }
    }
}
