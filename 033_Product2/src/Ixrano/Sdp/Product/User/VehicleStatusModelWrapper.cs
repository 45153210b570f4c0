using System;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Product.User
{
    ///<summary>
    /// The vehicle status shown in the main window: the battery voltage level of the vehicle.
    ///</summary>
    public class VehicleStatusModelWrapper : ModelWrapper
    {
        /// <summary>How the battery voltage of the vehicle stands.</summary>
        public enum VehicleVoltageLevel
        {
            none,
            ok,
            low,
            error
        }

        private VehicleVoltageLevel _voltageLevel;

        public VehicleVoltageLevel VoltageLevel
        {
            get { return _voltageLevel; }
        }

        public void SetVehicleVoltageLevel(VehicleVoltageLevel level)
        {
            _voltageLevel = level;
            NotifyPropertyChanged("VoltageLevel");
        }
    }
}
