/*
 * Wraps the VCI hardware of a product. Each member resolves _ICSHardware to the managed Hardware,
 * forwards the call, and records the code in both _result and _errorStatus through Done. Queries
 * that return a bool or a count record the native LastError code read right after the call, so
 * reading one of these properties also overwrites the stored status. Network VCIs pass in and out
 * as IcsNetworkVCI wrappers, which IcsNetworkVCI.Vci turns back into managed Vci objects, giving
 * null for a null wrapper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsHardware
    {
        private Hardware Native
        {
            get { unsafe { return (Hardware)Objects.Get(_ICSHardware); } }
        }

        private int Done(int result)
        {
            _result = result;
            _errorStatus = result;
            return result;
        }

        public short NrOfChannels
        {
            // The native count is narrowed to short, and the status recorded is the native last
            // error after the query.
            get { short n = (short)Native.NrOfChannels(); Done(Native.LastError.Code); return n; }
        }

        public int SetVCIChannel(short channel)
        {
            return Done(Native.SetVCIChannel(channel));
        }

        public bool IsIxranoVCI
        {
            // The getter's bool is marshalled as a one-byte value; the other bool getters here do
            // the same.
            [return: MarshalAs(UnmanagedType.U1)]
            get { bool b = Native.IsIxranoVCI(); Done(Native.LastError.Code); return b; }
        }

        public bool IsCanPowerConnectedToVCI
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { bool b = Native.IsCanPowerConnectedToVCI(); Done(Native.LastError.Code); return b; }
        }

        public bool HasVCICanFrames
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { bool b = Native.HasVCICanFrames(); Done(Native.LastError.Code); return b; }
        }

        public bool IsVCIFirmwareUpdated
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { bool b = Native.IsVCIFirmwareUpdated(); Done(Native.LastError.Code); return b; }
        }

        public bool IsVCIDriversUpdated
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { bool b = Native.IsVCIDriversUpdated(); Done(Native.LastError.Code); return b; }
        }

        public bool IsOneKeyInserted
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { bool b = Native.IsOneKeyInserted(); Done(Native.LastError.Code); return b; }
        }

        public int ReinitVCILibrary()
        {
            return Done(Native.ReinitVCILibrary());
        }

        public int PingVCI(uint timeout, ref uint roundTripTime)
        {
            // roundTripTime receives the native out value whatever code comes back.
            return Done(Native.PingVCI(timeout, out roundTripTime));
        }

        public int LocateVCIHardware()
        {
            return Done(Native.LocateVCIHardware());
        }

        public unsafe int GetVCIInfo(ref IcsVCIInfo vciInfo)
        {
            _SC_VCIInfo info;
            // The info struct lives on this method's stack, and its address goes to the native
            // call. A wrapper is made only when the code is 0; otherwise vciInfo keeps the
            // caller's value.
            int result = Done(Native.GetVCIInfo(&info));
            if (result == 0)
                vciInfo = new IcsVCIInfo(&info);
            return result;
        }

        public unsafe int GetUSBKeyInfo(ref IcsUSBKeyInfo usbKeyInfo)
        {
            _SC_UsbKeyInfo info;
            int result = Done(Native.GetUSBKeyInfo(&info));
            if (result == 0)
                usbKeyInfo = new IcsUSBKeyInfo(&info);
            return result;
        }

        public void GetErrorInfo(out IcsError errorInfo)
        {
            errorInfo = IcsError.From(Native);
        }

        public int DiscoverNetworkVCIs(out IcsNetworkVCIs networkVcis)
        {
            List<Vci> found;
            int result = Done(Native.DiscoverNetworkVCIs(out found));
            // The collection wrapper is built whatever code the discovery returns, from the list
            // the native call handed back.
            networkVcis = new IcsNetworkVCIs(Native, found);
            return result;
        }

        public int GetStoredNetworkVCIs(out IcsNetworkVCIs networkVcis)
        {
            List<Vci> stored;
            int result = Done(Native.GetStoredNetworkVCIs(out stored));
            networkVcis = new IcsNetworkVCIs(Native, stored);
            return result;
        }

        public int StoreNetworkVCI(IcsNetworkVCI networkVci)
        {
            // A null wrapper reaches the native call as a null Vci.
            return Done(Native.StoreNetworkVCI(IcsNetworkVCI.Vci(networkVci)));
        }

        public int RemoveStoredNetworkVCI(IcsNetworkVCI networkVci)
        {
            return Done(Native.RemoveStoredNetworkVCI(IcsNetworkVCI.Vci(networkVci)));
        }

        public int ClearStoredNetworkVCIs()
        {
            return Done(Native.ClearStoredNetworkVCIs());
        }

        public int SetConnectToNetworkVCI(IcsNetworkVCI networkVci)
        {
            return Done(Native.SetConnectToNetworkVCI(IcsNetworkVCI.Vci(networkVci)));
        }

        public int DisconnectFromNetworkVCI(IcsNetworkVCI networkVci)
        {
            return Done(Native.DisconnectFromNetworkVCI(IcsNetworkVCI.Vci(networkVci)));
        }

        public int CheckConnectionToNetworkVCI(IcsNetworkVCI networkVci, ref bool connectionUp)
        {
            return Done(Native.CheckConnectionToNetworkVCI(IcsNetworkVCI.Vci(networkVci), out connectionUp));
        }

        public int SetNetworkVCIConnectionPassword(IcsNetworkVCI networkVci, string password)
        {
            return Done(Native.SetNetworkVCIConnectionPassword(IcsNetworkVCI.Vci(networkVci), password));
        }

        public int TryConnectToNetworkVCI(IcsNetworkVCI networkVci, uint timeout, uint pollInterval)
        {
            return Done(Native.TryConnectToNetworkVCI(IcsNetworkVCI.Vci(networkVci), timeout, pollInterval));
        }

        /// <summary>
        /// The hardware belongs to the product, so only the pointer is dropped.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                ReleaseManagedResources();
            // Only the pointer is cleared, and ReleaseManagedResources runs only when disposing is
            // true.
            _ICSHardware = null;
        }
    }
}
