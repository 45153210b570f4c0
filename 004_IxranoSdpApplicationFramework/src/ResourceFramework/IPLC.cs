using System.Collections.Generic;

namespace Ixrano.Sdp.ResourceFramework
{
    /// <summary>
    /// One record of the resource database: its type, its named attributes (a name may repeat)
    /// and its child records.
    /// </summary>
    public interface IPLC
    {
        string Type { get; }

        List<IPLC> Children { get; }

        IEnumerable<IGDT> Attributes { get; }

        /// <summary>
        /// The first attribute with this name, or null when the record has none.
        /// </summary>
        IGDT GetAttribute(string name);

        IEnumerable<IGDT> GetAttributes(string name);

        /// <summary>
        /// These leave the value as it was and return false when the attribute is missing or
        /// does not read as the value's type.
        /// </summary>
        bool GetAttribute(string name, ref string value);

        bool GetAttribute(string name, ref double value);

        bool GetAttribute(string name, ref int value);

        bool GetAttribute(string name, ref bool value);
    }
}
