// Stand-in for the native SCOMM library (ICS_Product: one SCOMM session over the VCI, its CAN connection, demo mode and log files), not the product's code.
using System.Collections.Generic;
using System.IO;

namespace ScommNative
{
    public class Product : ErrorSource
    {
        public readonly Hardware Hardware = new Hardware();
        /// <summary>SCOMM's own demo vehicle, answering while in demo mode.</summary>
        public Vehicle DemoVehicle = Vehicle.CreateDefault("DEMO0001");
        public bool ConnectedToCan;
        /// <summary>A session of a licensed application, or one a test makes for itself. A session
        /// without an application (ICS_ProductFactory::CreateInstance) serves the VCI and its
        /// configuration; no control unit is read through it, for want of a licence.</summary>
        public bool ApplicationSession = true;
        public bool DemoMode;
        public string DemoFile;
        public int LogConfiguration;
        public string LogPath;
        public bool LogSuspended;
        private readonly Dictionary<ControlUnit, Ecu> _ecus = new Dictionary<ControlUnit, Ecu>();

        /// <summary>A session with a USB VCI plugged into a truck and a wireless VCI in range, plugged into the same truck.</summary>
        public static Product CreateDefault()
        {
            Product product = new Product();
            Vehicle truck = Vehicle.CreateDefault("YS2R4X20005399401");
            product.Hardware.UsbVcis.Add(new Vci("10001", false) { Vehicle = truck });
            product.Hardware.NetworkVcis.Add(new Vci("20002", true) { Vehicle = truck, SignalQuality = 80, Password = "secret", Access = NetworkAccess.Protected });
            product.Hardware.Channel = 0;
            return product;
        }

        /// <summary>The vehicle the session talks to.</summary>
        public Vehicle Vehicle
        {
            get
            {
                if (DemoMode)
                    return DemoVehicle;
                Vci vci = Hardware.Current;
                return vci != null ? vci.Vehicle : null;
            }
        }

        public int ConnectToCan()
        {
            if (ConnectedToCan)
                return Ok();
            if (!DemoMode)
            {
                Vci vci = Hardware.Current;
                if (vci == null)
                    return Error(Result.CanInterfaceNotAvailable, "No VCI to connect CAN through", ErrorGroup.Vci2, ErrorAction.ConnectHw);
                if (!vci.CanPowerConnected)
                    return Error(Result.VciCanPower, "No CAN power at the VCI", ErrorGroup.Vci2, ErrorAction.ConnectHw);
            }
            ConnectedToCan = true;
            return Ok();
        }

        public int DisconnectFromCan()
        {
            ConnectedToCan = false;
            return Ok();
        }

        public int SetDemoMode(bool on)
        {
            if (ConnectedToCan)
                return Error(Result.NotAllowedWhenConnectedToCan, "Disconnect from CAN first", ErrorGroup.Scomm, ErrorAction.NoAction);
            DemoMode = on;
            _ecus.Clear();
            return Ok();
        }

        public int SetDemoFile(string path)
        {
            if (!File.Exists(path))
                return Error(-531627180, "Demo file missing: " + path, ErrorGroup.Scomm, ErrorAction.NoAction);
            DemoFile = path;
            return Ok();
        }

        public int ActLogFile(int configuration, string prefix, string path)
        {
            if (!Directory.Exists(path))
                return Error(-536870758, "Cannot create log files in " + path, ErrorGroup.Scomm, ErrorAction.NoAction);
            LogConfiguration = configuration;
            LogPath = Path.Combine(path, prefix + "scomm.log");
            File.AppendAllText(LogPath, "SCOMM log started, configuration " + configuration + "\r\n");
            LogSuspended = false;
            return Ok();
        }

        public int SuspendLogFile()
        {
            if (LogPath == null)
                return Error(Result.Fail, "No log file active", ErrorGroup.Scomm, ErrorAction.NoAction);
            LogSuspended = true;
            return Ok();
        }

        public int ResumeLogFile()
        {
            if (LogPath == null)
                return Error(Result.Fail, "No log file active", ErrorGroup.Scomm, ErrorAction.NoAction);
            LogSuspended = false;
            return Ok();
        }

        /// <summary>The SCOMM object for a control unit, one per unit and session.</summary>
        public Ecu Ecu(ControlUnit unit)
        {
            Ecu ecu;
            if (!_ecus.TryGetValue(unit, out ecu))
            {
                ecu = new Ecu(this, unit);
                _ecus.Add(unit, ecu);
            }
            return ecu;
        }
    }
}
