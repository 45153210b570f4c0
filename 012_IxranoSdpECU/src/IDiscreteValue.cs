namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// Wrapper for the discrete value in the native session class.
    /// </summary>
    public interface IDiscreteValue
    {   
        /// <summary>
        /// Name is the internal key and NamePresentation the text shown to users.
        /// </summary>
        string Name { get; set; }

        string NamePresentation { get; set; }

        /// <summary>
        /// When set, ImagePath points to a picture for this identifier.
        /// </summary>
        string ScommID { get; set; }

        /// <summary>
        /// The image path to the picture associated with the ScommID (if ScommID exists).
        /// </summary>
        string ImagePath { get; set; }
    }
}
