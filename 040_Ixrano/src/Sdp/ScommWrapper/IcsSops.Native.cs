/*
 * Wraps a native SOPS and caches its reconfigurations and info tags in _reconfigs and _info.
 * InitFromSCOMM builds these caches when GetReconfigurations finds them missing, and cleanup drops
 * them after disposing each cached IcsReconfig. Control units, XPCs and clones come back as new
 * wrappers around native handles made on each call. File saving and reconfiguration go straight to
 * the managed Sops.
 */
using System;
using System.Collections.Generic;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsSops
    {
        private Sops Native
        {
            get { unsafe { return (Sops)Objects.Get(getNative()); } }
        }

        public override ValueType NativeSops
        {
            // Exposes the raw pointer boxed as an IntPtr.
            get { unsafe { return new IntPtr(getNative()); } }
        }

        /// <summary>
        /// Reads the reconfigurations and info tags from the native SOPS.
        /// </summary>
        protected override unsafe bool InitFromSCOMM()
        {
            Sops sops = Native;
            // A pointer that resolves to nothing leaves the caches untouched and reports false.
            if (sops == null)
                return false;
            _reconfigs = new Dictionary<string, IcsReconfig>();
            // Keyed by reconfiguration id; a repeated id keeps the last entry.
            foreach (Reconfig reconfig in sops.Reconfigs)
                _reconfigs[reconfig.Id] = new IcsReconfig(Objects.New<sops.IReconfig>(reconfig));
            // Info is copied, so changes to the returned dictionary do not reach the native SOPS.
            _info = new Dictionary<string, string>(sops.Info);
            return true;
        }

        private void cleanup()
        {
            if (_reconfigs != null)
                foreach (IcsReconfig reconfig in _reconfigs.Values)
                    reconfig.Dispose();
            _reconfigs = null;
            _info = null;
        }

        /// <summary>
        /// A copy of this SOPS that can be changed without touching this one.
        /// </summary>
        public unsafe IcsSops Clone()
        {
            // The native SOPS is cloned, and the copy gets its own handle and wrapper.
            return new IcsSops(Objects.New<sops.ISops>(Native.Clone()));
        }

        /// <summary>
        /// The control units of the SOPS by CAN address.
        /// </summary>
        public unsafe int GetEcus(ref Dictionary<byte, IcsEcu> ecus)
        {
            // Each call builds a fresh dictionary and fresh IcsEcu wrappers, each given this
            // SOPS's pointer.
            ecus = new Dictionary<byte, IcsEcu>();
            foreach (SopsEcu ecu in Native.Ecus.Values)
                ecus[ecu.Address] = new IcsEcu(Objects.New<sops.IEcu>(ecu), getNative());
            return 0;
        }

        public int GetEcu(byte canAddress, out IcsEcu ecu)
        {
            Dictionary<byte, IcsEcu> ecus = null;
            GetEcus(ref ecus);
            // ecu stays null when no unit has that address, which gives -1.
            ecus.TryGetValue(canAddress, out ecu);
            return ecu == null ? -1 : 0;
        }

        public int GetReconfigurations(out IDictionary<string, IcsReconfig> reconfigs, out IDictionary<string, string> info)
        {
            // If InitFromSCOMM returns false, reconfigs comes back null.
            if (_reconfigs == null)
                InitFromSCOMM();
            reconfigs = _reconfigs;
            info = _info;
            return 0;
        }

        /// <summary>
        /// Sets the reconfiguration to the value; the procedure names each control unit changed and how.
        /// </summary>
        public int SaveToCryptoFile(string fileName)
        {
            return Native.SaveToCryptoFile(fileName);
        }

        public int SaveToXML(string fileName)
        {
            return Native.SaveToXml(fileName);
        }

        public int PerformReconfiguration(IcsReconfig reconfig, string value, out IDictionary<string, string> serviceProcedure)
        {
            serviceProcedure = new Dictionary<string, string>();
            // On a non-zero code, the procedure stays empty and nothing is refreshed.
            int result = Native.PerformReconfiguration(reconfig.Id, value);
            if (result == 0)
            {
                // For a reconfiguration id "EMS.Idle", a unit named "EMS" and value "800", the
                // procedure gets the entry "EMS" with "Idle=800". Units whose name followed by a
                // dot does not begin the id are left out.
                foreach (SopsEcu ecu in Native.Ecus.Values)
                    if (reconfig.Id.StartsWith(ecu.Name + "."))
                        serviceProcedure[ecu.Name] = reconfig.Id.Substring(ecu.Name.Length + 1) + "=" + value;
                // Refresh runs only after a successful change.
                Refresh();
            }
            return result;
        }

        private unsafe int GetXpc(string name, out IcsXpc xpc)
        {
            Xpc native;
            int result = Native.GetXpc(name, out native);
            // xpc is null whenever the native lookup gives no object, whatever code it returns.
            xpc = native == null ? null : new IcsXpc(Objects.New<sops.IXpc>(native));
            return result;
        }

        private int AddXpc(string name, string value, bool updated)
        {
            return Native.AddXpc(name, value, updated);
        }

        private int RemoveXpc(string name)
        {
            return Native.RemoveXpc(name);
        }
    }
}
