/*
 * Gives access to one control unit inside a SOPS. It holds the unit's pointer and its SOPS's
 * pointer, so each fixed parameter wrapper it makes can be tied to both the SOPS and the unit's
 * CAN address.
 */
using System;
using System.Collections.Generic;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// A control unit as the SOPS describes it, with its fixed parameters.
    /// </summary>
    public class IcsEcu
    {
        private unsafe sops.IEcu* _ecu;
        private unsafe sops.ISops* _sops;

        public unsafe IcsEcu(sops.IEcu* ecu, sops.ISops* sops)
        {
            _ecu = ecu;
            _sops = sops;
        }

        private SopsEcu Native
        {
            get { unsafe { return (SopsEcu)Objects.Get(_ecu); } }
        }

        public string ComplNo { get { return Native.ComplNo; } }
        public string EcuName { get { return Native.Name; } }
        public string EcuFamilyName { get { return Native.Family; } }

        public unsafe int GetFps(ref Dictionary<string, IcsFp> fps)
        {
            // fps is replaced with a new dictionary keyed by parameter name, and a repeated name
            // keeps the last one. The code returned is always 0.
            fps = new Dictionary<string, IcsFp>();
            foreach (Parameter fp in Native.Fps.Values)
                fps[fp.Name] = new IcsFp(Objects.New<sops.IEcu.IFp>(fp), _sops, Native.Address);
            return 0;
        }
    }
}
