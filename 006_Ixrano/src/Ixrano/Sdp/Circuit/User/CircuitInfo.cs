using System.Collections.Generic;

namespace Ixrano.Sdp.Circuit.User
{
    /// <summary>
    /// The description texts of a circuit.
    /// </summary>
    public class CircuitInfo
    {
        private Dictionary<string, NameAndDescription> _ioNameAndDescriptions = new Dictionary<string, NameAndDescription>();

        public string NamePresentation { get; set; }

        public string PurposePresentation { get; set; }

        public string FunctionDescriptionPresentation { get; set; }

        public string SpecificationPresentation { get; set; }

        /// <summary>
        /// The circuit's IOs by name.
        /// </summary>
        public Dictionary<string, NameAndDescription> IONameAndDescriptions
        {
            get { return _ioNameAndDescriptions; }
        }
    }

    /// <summary>
    /// The name and description of one IO of a circuit.
    /// </summary>
    public class NameAndDescription
    {
        public string NamePresentation { get; set; }

        public string Description { get; set; }
    }
}
