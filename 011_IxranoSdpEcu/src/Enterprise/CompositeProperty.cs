/*
 * Pairs two field points as the X and Y axes of one property; it is read-only only when both axes
 * are, and ToString writes each axis's name, raw value, unit and status.
 */
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    public class CompositeProperty : Property, ICompositeProperty
    {
        public ISdpFp SdpFpX { get; set; }

        public ISdpFp SdpFpY { get; set; }

        public bool IsReadOnly
        {
            get { return SdpFpX.IsReadOnly && SdpFpY.IsReadOnly; }
        }

        public override string ToString()
        {
            return "Property name: " + Resource.Name + " , X-axis: " + SdpFpX.Name + " Value: " + SdpFpX.RawValue + " " + SdpFpX.Unit.Name + " Status: " + SdpFpX.Status +
                " ,  Y-axis: " + SdpFpY.Name + " Value: " + SdpFpY.RawValue + " " + SdpFpY.Unit.Name + " Status: " + SdpFpY.Status;
        }
    }
}
