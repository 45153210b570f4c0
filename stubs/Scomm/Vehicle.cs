// Stand-in for the native SCOMM library (the vehicle behind the VCI: its battery, ignition and control units), not the product's code.
using System.Collections.Generic;
using System.Linq;

namespace ScommNative
{
    public class Vehicle
    {
        public string ChassisNo;
        public bool BatteryOn = true;
        public bool IgnitionOn = true;
        public readonly List<ControlUnit> Units = new List<ControlUnit>();

        public Vehicle(string chassisNo)
        {
            ChassisNo = chassisNo;
        }

        public ControlUnit Unit(byte address)
        {
            return Units.FirstOrDefault(u => u.Address == address);
        }

        /// <summary>A plain vehicle of four control units: engine, gearbox, instrument cluster and coordinator (the cab's SOPS holder).</summary>
        public static Vehicle CreateDefault(string chassisNo)
        {
            Vehicle vehicle = new Vehicle(chassisNo);
            vehicle.Units.Add(ControlUnit.Create(vehicle, 0x00, "EMS", "ENGINE", "1876543"));
            vehicle.Units.Add(ControlUnit.Create(vehicle, 0x03, "GMS", "GEARBOX", "1876544"));
            vehicle.Units.Add(ControlUnit.Create(vehicle, 0x17, "ICL", "INSTRUMENT", "1876545"));
            vehicle.Units.Add(ControlUnit.Create(vehicle, 0x27, "COO", "COORDINATOR", "1876547"));
            return vehicle;
        }
    }
}
