/*
 * Holds an ECU's identification data as public string fields with no behaviour; the empty
 * constructor assigns nothing, so every field stays null until a caller sets it.
 */
namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Identification data of an ECU.
    /// </summary>
    public class ECUSpecificationInfo
    {
        /// <summary>
        /// Most fields ending in Text sit next to a matching value field, for example
        /// EngineNumberText beside EngineNumber and VinText beside VehicleIdNo.
        /// </summary>
        public string CompleteNoText;
        public string VehicleManSparePartNo;
        public string SystemNameText;
        public string SystemNameTextDescription;
        public string EngineNumberText;
        public string EngineNumber;
        public string SystemSuppECUswNoText;
        public string SystemSuppECUswNo;
        public string VinText;
        public string VehicleIdNo;
        public string EcuSerialNoText;
        public string EcuSerialNo;
        /// <summary>
        /// Properties has no Text field beside it, unlike its neighbours.
        /// </summary>
        public string Properties;
        public string VehicleManECUhwNoText;
        public string VehicleManECUhwNo;
        public string VehicleManECUswNoText;
        public string VehicleManECUswNo;
        public string VehicleManECUswVerNoText;
        public string VehicleManECUswVerNo;
        public string SystemSuppECUswVerNoText;
        public string SystemSuppECUswVerNo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ECUSpecificationInfo"/> class.
        /// </summary>
        public ECUSpecificationInfo()
        {
        }
    }
}
