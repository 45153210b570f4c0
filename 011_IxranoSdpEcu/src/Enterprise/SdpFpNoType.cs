/*
 * Wraps a parameter with no specific type: it needs no initialisation or reinitialisation and
 * exposes only the raw value string.
 */
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    public class SdpFpNoType : SdpFp
    {

        public SdpFpNoType(IcsFp icsFp) : base(icsFp)
        {
        }

        internal override void Intialize()
        {
            //Do nothing
        }

        public override void ReIntialize(IcsFp icsFp)
        {
            //Do nothing
        }

        public string Value
        {
            get
            {
                return IcsFp.Value;
            }
        }
    }
}
