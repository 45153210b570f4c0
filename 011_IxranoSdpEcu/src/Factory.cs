namespace Ixrano.Sdp.Ecu
{
    using Ixrano.Sdp.Ecu.Enterprise;
    using Ixrano.Sdp.Ecu.Facade;

    /// <summary>
    /// Defines the <see cref="Factory" />.
    /// </summary>
    /// <remarks> Created 2013-06-10 </remarks>
    public sealed class Factory
    {
        /// <summary>
        /// Gets the ibs manager.
        /// </summary>
        /// <returns> The ibs manager. </returns>
        /// <remarks> Created 2013-06-10 </remarks>
        public static IBSEcu GetIBSManager()
        {
            // Every call returns the same Manager singleton.
            return Manager.Instance;
        }
    }
}
