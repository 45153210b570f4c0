using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsDefaultEcu
    {
        /// <summary>
        /// The control unit's identity as it was read when the unit was found.
        /// </summary>
        public unsafe int GetIdentification(out IcsEcuId ecuId)
        {
            Ecu ecu = (Ecu)Objects.Get(_defaultECU);
            ecuId = new IcsEcuId(Objects.New<ICS_ECU_ID>(ecu.Unit.Identity));
            return Result.Ok;
        }
    }
}
