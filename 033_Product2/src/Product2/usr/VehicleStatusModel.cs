using Ixrano.Sdp.Product.User;

namespace Product2.usr
{
    /// <summary>
    /// The vehicle stantus model.
    /// </summary>
    partial class VehicleStatusModel : UserFramework2.PPI.ModelBase
    {
        public void QueueVehicleStatusRequests(Diagnostics2.Requests requests, Diagnostics2.DataElementIdentifierCollection edeList, Diagnostics2.RoutineIdentifierCollection pdeList)
        {
        }

        /// <summary>
        /// Update target value for battery char.
        /// </summary>
        /// <param name="value">Voltage level in the batterie.</param>
        public void UpdateVehicleVoltageLevel(double value)
        {
            // none survives only when no branch matches, which happens for NaN because every
            // comparison with NaN is false.
            VehicleStatusModelWrapper.VehicleVoltageLevel batteryValue = VehicleStatusModelWrapper.VehicleVoltageLevel.none; // The default value since the char print something

            // Voltage level for a 24 V system.
            const double okLevel = 24.5;
            const double lowLevel = 22;

            // Thresholds split the range: 24.5 V and above is ok, 22 V up to below 24.5 V is low,
            // below 22 V is error. For example, 23.1 gives low.
            if (value >= okLevel)
            {
                batteryValue = VehicleStatusModelWrapper.VehicleVoltageLevel.ok;
            }
            else if (value < okLevel && value >= lowLevel)
            {
                batteryValue = VehicleStatusModelWrapper.VehicleVoltageLevel.low;
            }
            else if (value < lowLevel)
            {
                batteryValue = VehicleStatusModelWrapper.VehicleVoltageLevel.error;
            }

            ((VehicleStatusModelWrapper)modelWrapper).SetVehicleVoltageLevel(batteryValue);
        }
    }
}
