/*
 * Presents network VCIs taken from the hardware's discovery or stored list. Each IcsNetworkVCI
 * registers its Vci as a native handle, resolves it back for every getter, and asks its Hardware
 * for usage, requested and stored state. IcsNetworkVCIs wraps a list of them for access by index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// A wireless VCI as the network VCI driver reports it.
    /// </summary>
    public class IcsNetworkVCI
    {
        private unsafe ICS_NetworkVCI* _networkVci;
        private readonly Hardware _hardware;

        internal unsafe IcsNetworkVCI(Hardware hardware, Vci vci)
        {
            _hardware = hardware;
            // Each wrapper asks Objects.New for a handle to its Vci when it is constructed.
            _networkVci = Objects.New<ICS_NetworkVCI>(vci);
        }

        internal static unsafe Vci Vci(IcsNetworkVCI networkVci)
        {
            // Static so hardware calls can accept a null wrapper and pass null on.
            return networkVci == null ? null : (Vci)Objects.Get(networkVci._networkVci);
        }

        private Vci Native { get { return Vci(this); } }

        public string ConfiguredName() { return Native.ConfiguredName; }
        public string SerialNumber() { return Native.SerialNo; }
        public string EANNumber() { return Native.EanNumber; }
        public string FirmwareVersion() { return Native.FirmwareRevision; }
        public string DeviceIpAddress() { return Native.DeviceIpAddress; }
        public string ClientIpAddress() { return "127.0.0.1"; }
        /// <summary>
        /// The length of the stored password, not its text.
        /// </summary>
        public uint ConnectionPasswordLength() { return (uint)Native.Password.Length; }
        public int Accessibility() { return (int)Native.Access; }
        public int Usage() { return (int)_hardware.UsageOf(Native); }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsIxranoVCI() { return Native.IsIxranoVci; }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RequestConnection() { return _hardware.RequestedVcis.Contains(Native.SerialNo); }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsStored() { return _hardware.StoredVcis.Contains(Native); }
    }

    public class IcsNetworkVCIs
    {
        private readonly List<IcsNetworkVCI> _networkVcis = new List<IcsNetworkVCI>();

        internal IcsNetworkVCIs(Hardware hardware, List<Vci> vcis)
        {
            foreach (Vci vci in vcis)
                _networkVcis.Add(new IcsNetworkVCI(hardware, vci));
        }

        public int Size()
        {
            return _networkVcis.Count;
        }

        /// <summary>
        /// Answers 0 (RET_OK) with the VCI, or 1 (RET_NO_DATA) for an index outside the list.
        /// </summary>
        public int GetNetworkVCI(int index, out IcsNetworkVCI networkVci)
        {
            // With two VCIs, index 1 returns the second one with code 0, while index 2 or -1 leave
            // networkVci null and return 1.
            networkVci = index >= 0 && index < _networkVcis.Count ? _networkVcis[index] : null;
            return networkVci != null ? 0 : 1;
        }
    }
}
