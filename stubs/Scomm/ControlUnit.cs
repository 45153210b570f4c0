// Stand-in for the native SCOMM library (one control unit of the vehicle: identity, IO values, fault codes, fingerprints, SOPS parameters), not the product's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScommNative
{
    public class EcuIdentity
    {
        public string VehicleManSparePartNo, VehicleIdNo, EcuManufacturingDate, EcuSerialNo, SystemNameOrEngineType,
            SystemSupp, SystemSuppEcuHwNo, SystemSuppEcuHwVerNo, SystemSuppEcuSwNo, SystemSuppEcuSwVerNo,
            VehicleManEcuHwNo, VehicleManEcuSwNo, VehicleManEcuSwVerNo;
    }

    public class FaultCode
    {
        public int Code;
        public string Text;
        public bool Active;
        public int Count = 1;
    }

    /// <summary>A SOPS parameter (fixed parameter) of the unit.</summary>
    public class Parameter
    {
        public string Name, Value, DefaultValue, Description = string.Empty, Unit = string.Empty, Resolution = "1", FingerPrint = string.Empty;
        public string[] Range = new string[0];
        /// <summary>As the SOPS status: 0 OK, 1 not valid, 4 read-only.</summary>
        public ushort Status;
        /// <summary>As 011's FpType (3 Int).</summary>
        public ushort Type;
        /// <summary>As the SOPS reconfiguration type (0 DISCRETE, 1 INTEGER).</summary>
        public ushort ReconfigType;
        public bool Updated;
    }

    /// <summary>Hours spent in each band of one breakpoint axis.</summary>
    public class DutyCycle
    {
        public string Label, UniqueId, SampleUnit, AxisUnit;
        public double[] Samples, Breakpoints;
        public int AxisType;

        public string[] BreakpointDescriptions
        {
            get { return Breakpoints.Select(b => b.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + AxisUnit).ToArray(); }
        }
    }

    public class ControlUnit
    {
        public Vehicle Vehicle;
        public byte Address;
        public string Name;
        public string Family;
        public string ComplNo;
        public readonly EcuIdentity Identity = new EcuIdentity();
        /// <summary>Outputs that can be forced; Value is the forced state, DefaultValue the normal one.</summary>
        public readonly Dictionary<string, UserData> IOs = new Dictionary<string, UserData>();
        public readonly Dictionary<string, UserData> Values = new Dictionary<string, UserData>();
        public readonly List<FaultCode> FaultCodes = new List<FaultCode>();
        /// <summary>Access history; every write adds one.</summary>
        public readonly List<UserDataBlock> FingerPrints = new List<UserDataBlock>();
        public readonly Dictionary<string, Parameter> Parameters = new Dictionary<string, Parameter>();
        public readonly Dictionary<string, DutyCycle> DutyCycles = new Dictionary<string, DutyCycle>();
        /// <summary>XPCs written to the unit with its parameters, by name.</summary>
        public readonly Dictionary<string, string> Xpcs = new Dictionary<string, string>();
        /// <summary>Read modes that answer a written XPC: a bodywork unit reads back its logic program.</summary>
        public readonly Dictionary<string, string> ModeXpcs = new Dictionary<string, string>();
        /// <summary>SOPS last written to the unit; null when erased.</summary>
        public Sops StoredSops;
        /// <summary>0 normal, 1 boot, 2 auto.</summary>
        public int ExecutingMode;
        public int ResetCount;

        public static ControlUnit Create(Vehicle vehicle, byte address, string name, string family, string partNo)
        {
            ControlUnit unit = new ControlUnit { Vehicle = vehicle, Address = address, Name = name, Family = family, ComplNo = partNo };
            EcuIdentity id = unit.Identity;
            id.VehicleManSparePartNo = partNo;
            id.VehicleIdNo = vehicle.ChassisNo;
            id.EcuManufacturingDate = "2015-03-1" + (address % 10);
            id.EcuSerialNo = "SN" + partNo + address.ToString("X2");
            id.SystemNameOrEngineType = family;
            id.SystemSupp = "SUPPLIER";
            id.SystemSuppEcuHwNo = "HW" + partNo;
            id.SystemSuppEcuHwVerNo = "01";
            id.SystemSuppEcuSwNo = "SW" + partNo;
            id.SystemSuppEcuSwVerNo = "07";
            id.VehicleManEcuHwNo = partNo + "1";
            id.VehicleManEcuSwNo = partNo + "2";
            id.VehicleManEcuSwVerNo = "3";

            unit.Values.Add("SupplyVoltage", new UserData("SupplyVoltage", "Double", "24.1") { Unit = "V" });
            unit.Values.Add("OperatingHours", new UserData("OperatingHours", "Int", "1234") { Unit = "h" });
            unit.Values.Add("VariantName", new UserData("VariantName", "String", name + " basic") { Writable = true });
            unit.Values.Add("Mode", new UserData("Mode", "Enum", "1") { Writable = true, Enum = new EnumDef { Name = "Mode", Values = new[] { 0, 1, 2 }, Texts = new[] { "Off", "Normal", "Service" } } });
            unit.IOs.Add("Lamp", new UserData("Lamp", "bool", "0") { Writable = true, Functions = new[] { "On", "Off" } });
            unit.IOs.Add("Fan", new UserData("Fan", "Int", "0") { Writable = true, Unit = "%", Functions = new[] { "Set" } });
            unit.FaultCodes.Add(new FaultCode { Code = 0x100 + address, Text = name + " supply voltage low", Active = false });
            unit.Parameters.Add("MaxSpeed", new Parameter { Name = "MaxSpeed", Value = "90", DefaultValue = "90", Unit = "km/h", Range = new[] { "30", "130" }, Type = 3, ReconfigType = 1 });
            unit.Parameters.Add("IdleSpeed", new Parameter { Name = "IdleSpeed", Value = "600", DefaultValue = "600", Unit = "rpm", Range = new[] { "500", "800" }, Type = 3, ReconfigType = 1 });
            unit.DutyCycles.Add(name + ".Load", new DutyCycle { Label = name + " load", UniqueId = name + ".Load", SampleUnit = "h",
                Samples = new double[] { 10, 40, 30, 20 }, AxisUnit = "%", AxisType = 3, Breakpoints = new double[] { 25, 50, 75 } });
            if (family == "BODYWORK")
                unit.ModeXpcs.Add("BWE-ReadBICProgram", "LogicString");
            return unit;
        }

        /// <summary>Records an access in the unit's fingerprint history.</summary>
        public void AddFingerPrint(string application)
        {
            UserDataBlock block = new UserDataBlock("FingerPrint " + (FingerPrints.Count + 1));
            block.Items.Add(new UserData("UsbKeyNum", "String", "0"));
            block.Items.Add(new UserData("AppId", "String", application));
            block.Items.Add(new UserData("AppVerNum", "String", "1"));
            block.Items.Add(new UserData("AccDate", "String", DateTime.Now.ToString("yyyy-MM-dd")));
            FingerPrints.Add(block);
        }
    }
}
