/*
 * Wraps a native network VCI handle and copies its name, serial, addresses, firmware, flags and
 * enum states into settable properties once, at construction, so later reads never return to the
 * handle. The wireless handler builds these from discovery results and also creates handle-less
 * instances for saved favorites. IsFavorite and IsActive are not taken from the handle; the
 * discovery/favorites merge sets them. Equality with another network VCI uses name and device IP,
 * while matching against a stored favorite uses name and serial number.
 */
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.Scomm.Hardware.Facade.Resource;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.VCIConnectWireless
{
    /// <summary>
    /// Represents the remote-vci-implementation of INetworkVci.
    /// </summary>
    internal class NetworkVci : INetworkVci
    {
        #region Private Member Variables

        private readonly IcsNetworkVCI _icsNetworkVci;

        #endregion

        #region Public Properties
        #region Implemetations of INetworkVci

        public string ConfiguredName { get; set; }
        public string EANNumber { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string DeviceIpAddress { get; set; }
        public string ClientIpAddress { get; set; }
        public bool IsIxranoVci { get; set; }
        public NetworkVciAccessability Accessability { get; set; }
        public uint ConnectionPasswordLength { get; set; }
        public bool RequestConnection { get; set; }
        public bool IsStored { get; set; }
        public NetworkVciUsage Usage { get; set; }

        /// <summary>
        /// Two network VCIs are equal when both ConfiguredName and DeviceIpAddress match by ordinal
        /// string comparison, with null matching null. Any object that does not implement
        /// INetworkVci, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            INetworkVci nVci = obj as INetworkVci;
            if (nVci != null)
                return ((ConfiguredName == nVci.ConfiguredName) && (DeviceIpAddress == nVci.DeviceIpAddress));
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Matches a saved favorite by ConfiguredName and SerialNumber rather than by IP, since
        /// favorites hold only those two values. fVci must not be null.
        /// </summary>
        public bool CompareNetworkVciWithFavoriteVci(IFavoriteVciData fVci)
        {
            if ((ConfiguredName == fVci.ConfiguredName) && (SerialNumber == fVci.SerialNumber))
                return true;
            return false;
        }

        /// <summary>
        /// Value is true if this NetworkVci is a favorite vci.
        /// </summary>
        public bool IsFavorite { get; set; }

        /// <summary>
        /// Value is true if this NetworkVci is discovered, therefore active and usebale.
        /// </summary>
        public bool IsActive { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// Initializes a new instance of type NetworkVci.
        /// </summary>
        /// <param name="nVci">The IcsNetworkVCI to wrap and represent as INetworkVci.</param>
        public NetworkVci(IcsNetworkVCI nVci)
        {
            // These defaults are set before the null check, so an instance built from null (such
            // as a favorite placeholder) reports unknown accessibility and usage.
            Accessability = NetworkVciAccessability.VCI_ACCESS_UNKNOWN;
            Usage = NetworkVciUsage.VCI_USAGE_UNKNOWN;

            _icsNetworkVci = nVci;
            if (_icsNetworkVci != null)
            {
                ConfiguredName = _icsNetworkVci.ConfiguredName();
                SerialNumber = _icsNetworkVci.SerialNumber();
                IsIxranoVci = _icsNetworkVci.IsIxranoVCI();
                EANNumber = _icsNetworkVci.EANNumber();
                FirmwareVersion = _icsNetworkVci.FirmwareVersion();
                DeviceIpAddress = _icsNetworkVci.DeviceIpAddress();
                ClientIpAddress = _icsNetworkVci.ClientIpAddress();
                ConnectionPasswordLength = _icsNetworkVci.ConnectionPasswordLength();
                RequestConnection = _icsNetworkVci.RequestConnection();
                IsStored = _icsNetworkVci.IsStored();
                // These are plain casts of the wrapper's return values, so a value with no
                // matching enum member is still stored as it is.
                Accessability = (NetworkVciAccessability)_icsNetworkVci.Accessibility();
                Usage = (NetworkVciUsage)_icsNetworkVci.Usage();
            }
        }

        /// <summary>
        /// Provides access to the wrapped object.
        /// </summary>
        public IcsNetworkVCI GetWrappedObject
        {
            get
            {
                // This is null for instances created from null. Any hardware call that passes this
                // handle for such a placeholder therefore passes null.
                return _icsNetworkVci;
            }
        }
    }
}
