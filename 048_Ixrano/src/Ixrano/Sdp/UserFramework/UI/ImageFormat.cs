namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Specifies an image file format.
    /// </summary>
    public enum ImageFormat : int
    {
        /// <summary>
        /// PNG image.
        /// </summary>
        Png,
        /// <summary>
        /// GIF image.
        /// </summary>
        Gif,
        /// <summary>
        /// JPEG image.
        /// </summary>
        Jpg,
    }
}
