// Stand-in for the native SCOMM library (one VCI device, USB or wireless, and its state), not the product's code.
namespace ScommNative
{
    /// <summary>Connection types of a VCI channel (SCOMM CONNECTION_TYPE).</summary>
    public enum ConnectionType { Virtual = 1, Local = 2, Remote = 3, Internal = 4 }
    public enum NetworkAccess { Unknown, Public, Protected, Private }
    public enum NetworkUsage { Unknown, Free, Remote, Usb, Config }

    public class Vci
    {
        public string Name = "VCI";
        public string SerialNo;
        public string EanNumber;
        public string ConfiguredName;
        public string FirmwareRevision = "3.2.1";
        public string HardwareRevision = "2.0";
        public string Manufacturer = "Ixrano";
        public bool IsIxranoVci = true;
        public bool Wireless;
        public string DeviceIpAddress = "127.0.0.1";
        /// <summary>Connection password; empty means none is asked.</summary>
        public string Password = string.Empty;
        public NetworkAccess Access = NetworkAccess.Public;
        /// <summary>True while the VCI can be reached over the air (powered and in range).</summary>
        public bool InRange = true;
        /// <summary>Another PC holds the wireless VCI.</summary>
        public bool UsedByOther;

        /// <summary>The vehicle the VCI cable is plugged into, null when loose.</summary>
        public Vehicle Vehicle;
        public bool FirmwareUpdated = true;
        public bool DriversUpdated = true;
        public int BaseRoundTripMs = 2;
        public int SignalQuality = 100;
        /// <summary>Times the VCI has been made to flash by LocateVCIHardware.</summary>
        public int LocateCount;

        public Vci(string serialNo, bool wireless)
        {
            SerialNo = serialNo;
            EanNumber = "73-" + serialNo;
            ConfiguredName = "VCI " + serialNo;
            Wireless = wireless;
            if (wireless)
                BaseRoundTripMs = 12;
        }

        public bool CanPowerConnected { get { return Vehicle != null && Vehicle.BatteryOn; } }
        public bool HasCanFrames { get { return CanPowerConnected && Vehicle.IgnitionOn && Vehicle.Units.Count > 0; } }

        /// <summary>Round trip grows as the wireless signal gets weaker.</summary>
        public int RoundTripMs
        {
            get { return Wireless ? BaseRoundTripMs + (100 - SignalQuality) * 2 : BaseRoundTripMs; }
        }
    }

    /// <summary>The USB licence key; it carries no rights, as the licence handling refuses.</summary>
    public class UsbKey
    {
        public string SerialNo;
        public string IxranoNo;
        public int Rights;
        public int KeyVersion = 1;
        public bool Active;
        public int BatteryStatus = 100;
        public string DateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public UsbKey(string serialNo)
        {
            SerialNo = serialNo;
            IxranoNo = "0";
        }
    }
}
