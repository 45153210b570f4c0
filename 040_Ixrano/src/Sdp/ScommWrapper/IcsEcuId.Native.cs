/*
 * Exposes the identity fields of a control unit as strings. Every property resolves _ecuId to the
 * managed EcuIdentity on each read, so nothing is cached and each value is the native object's
 * value at the moment of the call.
 */
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsEcuId
    {
        private EcuIdentity Native
        {
            get { unsafe { return (EcuIdentity)Objects.Get(_ecuId); } }
        }

        /// <summary>
        /// Each property here is a direct pass-through of the field with the same name on the
        /// managed identity.
        /// </summary>
        public string VehicleManSparePartNo { get { return Native.VehicleManSparePartNo; } }
        public string VehicleIdNo { get { return Native.VehicleIdNo; } }
        public string EcuManufacturingDate { get { return Native.EcuManufacturingDate; } }
        public string EcuSerialNo { get { return Native.EcuSerialNo; } }
        public string SystemNameOrEngineType { get { return Native.SystemNameOrEngineType; } }
        public string SystemSupp { get { return Native.SystemSupp; } }
        public string SystemSuppEcuHwNo { get { return Native.SystemSuppEcuHwNo; } }
        public string SystemSuppEcuHwVerNo { get { return Native.SystemSuppEcuHwVerNo; } }
        public string SystemSuppEcuSwNo { get { return Native.SystemSuppEcuSwNo; } }
        public string SystemSuppEcuSwVerNo { get { return Native.SystemSuppEcuSwVerNo; } }
        public string VehicleManEcuHwNo { get { return Native.VehicleManEcuHwNo; } }
        public string VehicleManEcuSwNo { get { return Native.VehicleManEcuSwNo; } }
        public string VehicleManEcuSwVerNo { get { return Native.VehicleManEcuSwVerNo; } }
    }
}
