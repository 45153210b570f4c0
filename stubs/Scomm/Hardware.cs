// Stand-in for the native SCOMM library (ICS_Hardware: the VCI driver side, its channels and network VCIs), not the product's code.
using System.Collections.Generic;
using System.Linq;

namespace ScommNative
{
    public unsafe class Hardware : ErrorSource
    {
        public const int MaxStoredNetworkVcis = 8;

        /// <summary>VCIs on a USB cable.</summary>
        public readonly List<Vci> UsbVcis = new List<Vci>();
        /// <summary>Wireless VCIs that exist; the reachable ones are InRange.</summary>
        public readonly List<Vci> NetworkVcis = new List<Vci>();
        public readonly List<Vci> StoredVcis = new List<Vci>();
        public readonly List<Vci> ConnectedVcis = new List<Vci>();
        /// <summary>Passwords given for network VCIs, by serial number.</summary>
        public readonly Dictionary<string, string> GivenPasswords = new Dictionary<string, string>();
        /// <summary>Network VCIs asked to connect, by serial number.</summary>
        public readonly HashSet<string> RequestedVcis = new HashSet<string>();
        public UsbKey UsbKey;
        public int Channel = -1;
        public bool LibraryLoaded = true;
        public int ReinitCount;

        /// <summary>Channels: the USB VCIs and then the connected network VCIs that are in range.</summary>
        public List<Vci> Channels
        {
            get { return UsbVcis.Concat(ConnectedVcis.Where(v => v.InRange)).ToList(); }
        }

        public Vci Current
        {
            get
            {
                List<Vci> channels = Channels;
                return LibraryLoaded && Channel >= 0 && Channel < channels.Count ? channels[Channel] : null;
            }
        }

        public int NrOfChannels()
        {
            if (!LibraryLoaded)
            {
                Error(Result.VciError, "VCI library is not loaded", ErrorGroup.Vci2, ErrorAction.Reinstall);
                return 0;
            }
            Ok();
            return Channels.Count;
        }

        public int SetVCIChannel(int channel)
        {
            if (channel < 0 || channel >= Channels.Count)
                return Error(Result.NoDeviceConnected, "No VCI on channel " + channel, ErrorGroup.Vci2, ErrorAction.ConnectHw);
            Channel = channel;
            return Ok();
        }

        private bool CheckCurrent()
        {
            if (Current != null)
                return true;
            Error(Result.NoDeviceConnected, "No VCI connected", ErrorGroup.Vci2, ErrorAction.ConnectHw);
            return false;
        }

        public bool IsIxranoVCI()
        {
            if (!CheckCurrent())
                return false;
            Ok();
            return Current.IsIxranoVci;
        }

        public bool IsCanPowerConnectedToVCI()
        {
            if (!CheckCurrent())
                return false;
            Ok();
            return Current.CanPowerConnected;
        }

        public bool HasVCICanFrames()
        {
            if (!CheckCurrent())
                return false;
            if (!Current.CanPowerConnected)
            {
                Error(Result.VciCanPower, "No CAN power at the VCI", ErrorGroup.Vci2, ErrorAction.ConnectHw);
                return false;
            }
            Ok();
            return Current.HasCanFrames;
        }

        public bool IsVCIFirmwareUpdated()
        {
            if (!CheckCurrent())
                return false;
            Ok();
            return Current.FirmwareUpdated;
        }

        public bool IsVCIDriversUpdated()
        {
            Ok();
            return UsbVcis.Concat(ConnectedVcis).All(v => v.DriversUpdated);
        }

        /// <summary>Reloads the driver library; the channel is kept while it still exists.</summary>
        public int ReinitVCILibrary()
        {
            LibraryLoaded = true;
            ReinitCount++;
            if (Channel >= Channels.Count)
                Channel = -1;
            return Ok();
        }

        public int PingVCI(uint timeout, out uint roundTripMs)
        {
            roundTripMs = 0;
            if (!CheckCurrent())
                return LastError.Code;
            if (Current.RoundTripMs > timeout)
                return Error(Result.Timeout, "VCI ping timed out", ErrorGroup.Vci2, ErrorAction.Retry);
            roundTripMs = (uint)Current.RoundTripMs;
            return Ok();
        }

        public int LocateVCIHardware()
        {
            if (!CheckCurrent())
                return LastError.Code;
            Current.LocateCount++;
            return Ok();
        }

        public int GetVCIInfo(_SC_VCIInfo* info)
        {
            if (!CheckCurrent())
                return LastError.Code;
            Vci vci = Current;
            info->version = 3;
            info->channel = (short)Channel;
            Text.Copy(vci.Name, info->name, 64);
            Text.Copy(vci.SerialNo, info->serialNo, 64);
            Text.Copy(vci.FirmwareRevision, info->firmwareRevision, 64);
            Text.Copy(vci.HardwareRevision, info->hardwareRevision, 64);
            Text.Copy(vci.EanNumber, info->id, 64);
            Text.Copy("5.4.0", info->apiProductVersion, 64);
            Text.Copy("5.4.0.1", info->apiDllVersion, 64);
            Text.Copy("5.4.0", info->driverProductVersion, 64);
            Text.Copy("5.4.0.1", info->driverDllVersion, 64);
            Text.Copy(vci.Manufacturer, info->manufacturerName, 64);
            Text.Copy(vci.Wireless ? "Wireless VCI" : "USB VCI", info->deviceDescription, 128);
            Text.Copy(vci.Wireless ? "5.4.0" : string.Empty, info->secondDriverProductVersion, 64);
            Text.Copy(vci.Wireless ? "5.4.0.1" : string.Empty, info->secondDriverDllVersion, 64);
            Text.Copy(vci.Wireless ? "kvrlib" : string.Empty, info->secondDriverDllType, 64);
            Text.Copy(vci.Wireless ? vci.DeviceIpAddress : "USB " + Channel, info->devicePhysicalPosition, 64);
            Text.Copy(vci.ConfiguredName, info->configuredName, 64);
            info->connectionType = (int)(vci.Wireless ? ConnectionType.Remote : ConnectionType.Local);
            info->channelQuality = vci.Wireless ? vci.SignalQuality : 100;
            info->roundTripTime = vci.RoundTripMs;
            return Ok();
        }

        public bool IsOneKeyInserted()
        {
            Ok();
            return UsbKey != null;
        }

        public int GetUSBKeyInfo(_SC_UsbKeyInfo* info)
        {
            if (UsbKey == null)
                return Error(Result.UsbKeyError, "No USB key inserted", ErrorGroup.UsbKey, ErrorAction.ConnectHw);
            info->version = 3;
            Text.Copy(UsbKey.SerialNo, info->serialNo, 64);
            Text.Copy(UsbKey.IxranoNo, info->ixranoNo, 64);
            info->rights = UsbKey.Rights;
            info->keyVersion = UsbKey.KeyVersion;
            info->keyActive = UsbKey.Active ? 1 : 0;
            info->batteryStatus = UsbKey.BatteryStatus;
            Text.Copy(UsbKey.DateTime, info->dateTime, 64);
            return Ok();
        }

        // Network (wireless) VCIs

        public NetworkUsage UsageOf(Vci vci)
        {
            if (ConnectedVcis.Contains(vci))
                return NetworkUsage.Remote;
            if (UsbVcis.Contains(vci))
                return NetworkUsage.Usb;
            return vci.UsedByOther ? NetworkUsage.Remote : NetworkUsage.Free;
        }

        /// <summary>Answers Result.Ok, or 1 (no data) when no network VCI is in range.</summary>
        public int DiscoverNetworkVCIs(out List<Vci> found)
        {
            found = NetworkVcis.Where(v => v.InRange).ToList();
            Ok();
            return found.Count == 0 ? 1 : Result.Ok;
        }

        public int GetStoredNetworkVCIs(out List<Vci> stored)
        {
            stored = StoredVcis.ToList();
            return Ok();
        }

        public int StoreNetworkVCI(Vci vci)
        {
            if (vci == null)
                return Error(Result.InvalidArg, "No network VCI given", ErrorGroup.Scomm, ErrorAction.NoAction);
            if (!StoredVcis.Contains(vci))
            {
                if (StoredVcis.Count >= MaxStoredNetworkVcis)
                    return Error(Result.TooManyStoredNetworkVcis, "Too many stored network VCIs", ErrorGroup.Vci2, ErrorAction.NoAction);
                StoredVcis.Add(vci);
            }
            return Ok();
        }

        public int RemoveStoredNetworkVCI(Vci vci)
        {
            if (vci == null)
                return Error(Result.InvalidArg, "No network VCI given", ErrorGroup.Scomm, ErrorAction.NoAction);
            Disconnect(vci);
            StoredVcis.Remove(vci);
            return Ok();
        }

        /// <summary>Forgets every stored network VCI, which drops their connections.</summary>
        public int ClearStoredNetworkVCIs()
        {
            foreach (Vci vci in StoredVcis.ToList())
                Disconnect(vci);
            StoredVcis.Clear();
            return Ok();
        }

        public int SetConnectToNetworkVCI(Vci vci)
        {
            if (vci == null)
                return Error(Result.InvalidArg, "No network VCI given", ErrorGroup.Scomm, ErrorAction.NoAction);
            int result = StoreNetworkVCI(vci);
            if (result != Result.Ok)
                return result;
            RequestedVcis.Add(vci.SerialNo);
            return Ok();
        }

        public int SetNetworkVCIConnectionPassword(Vci vci, string password)
        {
            if (vci == null)
                return Error(Result.InvalidArg, "No network VCI given", ErrorGroup.Scomm, ErrorAction.NoAction);
            GivenPasswords[vci.SerialNo] = password ?? string.Empty;
            return Ok();
        }

        /// <summary>Connects a requested network VCI; it then shows as one more channel.</summary>
        public int TryConnectToNetworkVCI(Vci vci, uint timeout, uint pollInterval)
        {
            if (vci == null)
                return Error(Result.InvalidArg, "No network VCI given", ErrorGroup.Scomm, ErrorAction.NoAction);
            if (ConnectedVcis.Contains(vci))
                return Ok();
            if (!RequestedVcis.Contains(vci.SerialNo) || !vci.InRange || vci.UsedByOther || timeout < vci.RoundTripMs)
                return Error(Result.UnableToConnectToNetworkVci, "Unable to connect to network VCI " + vci.SerialNo, ErrorGroup.Vci2, ErrorAction.Retry);
            string given;
            GivenPasswords.TryGetValue(vci.SerialNo, out given);
            if (vci.Password.Length > 0 && vci.Password != given)
                return Error(Result.WrongNetworkVciPassword, "Wrong connection password", ErrorGroup.Vci2, ErrorAction.NoAction);
            ConnectedVcis.Add(vci);
            return Ok();
        }

        public int CheckConnectionToNetworkVCI(Vci vci, out bool connectionUp)
        {
            connectionUp = vci != null && ConnectedVcis.Contains(vci) && vci.InRange;
            return vci == null ? Error(Result.InvalidArg, "No network VCI given", ErrorGroup.Scomm, ErrorAction.NoAction) : Ok();
        }

        public int DisconnectFromNetworkVCI(Vci vci)
        {
            if (vci == null)
                return Error(Result.InvalidArg, "No network VCI given", ErrorGroup.Scomm, ErrorAction.NoAction);
            Disconnect(vci);
            return Ok();
        }

        private void Disconnect(Vci vci)
        {
            Vci current = Current;
            RequestedVcis.Remove(vci.SerialNo);
            ConnectedVcis.Remove(vci);
            if (current == vci)
                Channel = -1;
            else if (current != null)
                Channel = Channels.IndexOf(current);
        }
    }
}
