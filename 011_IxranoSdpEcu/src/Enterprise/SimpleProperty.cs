/*
 * Binds one property resource to a single field point and renders its name, value, unit and status
 * as one text line.
 */
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    public class SimpleProperty : Property, ISimpleProperty
    {
        public ISdpFp SdpFp { get; set; }

        public override string ToString()
        {
            return "Property name: " + Resource.Name + " , Fp name: " + SdpFp.Name + " Value: " + SdpFp.RawValue + " " + SdpFp.Unit.Name + " Status: " + SdpFp.Status;
        }
    }
}
