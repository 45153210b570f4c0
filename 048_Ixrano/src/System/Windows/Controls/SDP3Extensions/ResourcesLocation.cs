namespace System.Windows.Controls.SDP3Extensions
{
    /// <summary>
    /// Specifies where a resource value is taken from.
    /// </summary>
    internal enum ResourcesLocation : int
    {
        /// <summary>
        /// The value comes from a local resource.
        /// </summary>
        LocalResource,
        /// <summary>
        /// The value is given at run time.
        /// </summary>
        RunTimeValue,
    }
}
