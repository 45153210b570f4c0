using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Read-only view of a control unit's identification data. Every value comes straight from the
    /// IcsEcuId it wraps.
    /// </summary>
    public class Identification
    {
        private readonly IcsEcuId _icsEcuId;

        internal Identification(IcsEcuId icsEcuId)
        {
            this._icsEcuId = icsEcuId;
        }


        /// <summary>
        /// The vehicle spare part number of the EC.
        /// </summary>
        public string VehicleManSparePartNo
        {
            get { return _icsEcuId.VehicleManSparePartNo; }
        }

        /// <summary>
        /// The vehicle identification of the EC.
        /// </summary>
        public string VehicleIdNo
        {
            get { return _icsEcuId.VehicleIdNo; }
        }

        /// <summary>
        /// YWW
        /// </summary>
        public string EcuManufacturingDate
        {
            get { return _icsEcuId.EcuManufacturingDate; }
        }

        /// <summary>
        /// The serial number of the ECU.
        /// </summary>
        public string EcuSerialNo
        {
            get { return _icsEcuId.EcuSerialNo; }
        }

        /// <summary>
        /// “EDC7” 
        /// </summary>
        public string SystemNameOrEngineType
        {
            get { return _icsEcuId.SystemNameOrEngineType; }
        }

        /// <summary>
        /// Supplier name of the SW in the ECU.
        /// </summary>
        public string SystemSupp
        {
            get { return _icsEcuId.SystemSupp; }
        }

        /// <summary>
        /// The number of the EC hardware from the supplier.
        /// </summary>
        public string SystemSuppEcuHwNo
        {
            get { return _icsEcuId.SystemSuppEcuHwNo; }
        }

        /// <summary>
        /// The version number of the EC hardware from the supplier.
        /// </summary>
        public string SystemSuppEcuHwVerNo
        {
            get { return _icsEcuId.SystemSuppEcuHwVerNo; }
        }

        /// <summary>
        /// Vehicle manufacturer data about the EC software (supplier as optional).
        /// </summary>
        public string SystemSuppEcuSwNo
        {
            get { return _icsEcuId.SystemSuppEcuSwNo; }
        }

        /// <summary>
        /// Vehicle manufacturer data about the EC software (supplier as optional).
        /// </summary>
        public string SystemSuppEcuSwVerNo
        {
            get { return _icsEcuId.SystemSuppEcuSwVerNo; }
        }

        /// <summary>
        /// Hardware number assigned by the vehicle manufacturer, passed through without change.
        /// </summary>
        public string VehicleManEcuHwNo
        {
            get { return _icsEcuId.VehicleManEcuHwNo; }
        }

        /// <summary>
        /// Software number assigned by the vehicle manufacturer, passed through without change.
        /// </summary>
        public string VehicleManEcuSwNo
        {
            get { return _icsEcuId.VehicleManEcuSwNo; }
        }

        /// <summary>
        /// Software version number assigned by the vehicle manufacturer, passed through without
        /// change.
        /// </summary>
        public string VehicleManEcuSwVerNo
        {
            get { return _icsEcuId.VehicleManEcuSwVerNo; }
        }
    }
}
