// Stand-in for the native SCOMM library (ICS_CommonECU/ICS_DefaultECU: the session object that talks to one control unit over CAN), not the product's code.
using System.Collections.Generic;
using System.Linq;

namespace ScommNative
{
    public class Ecu : ErrorSource
    {
        public readonly Product Product;
        public readonly ControlUnit Unit;

        public Ecu(Product product, ControlUnit unit)
        {
            Product = product;
            Unit = unit;
        }

        /// <summary>The unit answers only over a connected CAN with the ignition on.</summary>
        protected bool Reachable()
        {
            if (!Product.ConnectedToCan)
            {
                Error(Result.NotAllowedWhenDisconnectedFromCan, "Not connected to CAN", ErrorGroup.Scomm, ErrorAction.ConnectHw);
                return false;
            }
            if (Product.Vehicle != Unit.Vehicle || !Unit.Vehicle.IgnitionOn)
            {
                Error(Result.EcuNoResponse, Unit.Name + " does not answer", ErrorGroup.Ecu, ErrorAction.Retry);
                return false;
            }
            return true;
        }

        private UserData Find(Dictionary<string, UserData> table, string name)
        {
            UserData data;
            if (name == null || !table.TryGetValue(name, out data))
            {
                Error(Result.Missing, "Unknown name: " + name, ErrorGroup.DataBase, ErrorAction.NoAction);
                return null;
            }
            return data;
        }

        public List<string> IoNames() { return Unit.IOs.Keys.ToList(); }
        public List<string> ValueNames() { return Unit.Values.Keys.ToList(); }

        /// <summary>A copy of a named IO or value, for the caller to read into and write from.</summary>
        public UserData GetIO(string name) { UserData data = Find(Unit.IOs, name); if (data != null) Ok(); return data == null ? null : data.Copy(); }
        public UserData GetValue(string name) { UserData data = Find(Unit.Values, name); if (data != null) Ok(); return data == null ? null : data.Copy(); }

        public int ReadIO(UserData data) { return Read(Unit.IOs, data); }
        public int ReadValue(UserData data) { return Read(Unit.Values, data); }
        public int UpdateIO(UserData data) { return Write(Unit.IOs, data); }
        public int WriteValue(UserData data) { return Write(Unit.Values, data); }

        private int Read(Dictionary<string, UserData> table, UserData data)
        {
            if (!Reachable())
                return LastError.Code;
            UserData unitData = Find(table, data.Name);
            if (unitData == null)
                return LastError.Code;
            data.Value = unitData.Value;
            data.Status = unitData.Status;
            return Ok();
        }

        private int Write(Dictionary<string, UserData> table, UserData data)
        {
            if (!Reachable())
                return LastError.Code;
            UserData unitData = Find(table, data.Name);
            if (unitData == null)
                return LastError.Code;
            if (!unitData.Writable)
                return Error(Result.Fail, data.Name + " is read only", ErrorGroup.Ecu, ErrorAction.NoAction);
            if (!Valid(unitData, data.Value))
                return Error(Result.InvalidArg, "Bad value for " + data.Name + ": " + data.Value, ErrorGroup.Ecu, ErrorAction.NoAction);
            unitData.Value = data.Value;
            Unit.AddFingerPrint("SDP3");
            return Ok();
        }

        private static bool Valid(UserData data, string value)
        {
            int i;
            double d;
            switch ((data.DataType ?? string.Empty).ToLowerInvariant())
            {
                case "int": return int.TryParse(value, out i);
                case "double": return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d);
                case "bool": return value == "0" || value == "1";
                case "enum": return int.TryParse(value, out i) && data.Enum.Values.Contains(i);
                default: return value != null;
            }
        }

        public int ResetIO(UserData data)
        {
            if (!Reachable())
                return LastError.Code;
            UserData unitData = Find(Unit.IOs, data.Name);
            if (unitData == null)
                return LastError.Code;
            unitData.Value = unitData.DefaultValue;
            data.Value = unitData.Value;
            return Ok();
        }

        public int ResetAllIO()
        {
            if (!Reachable())
                return LastError.Code;
            foreach (UserData data in Unit.IOs.Values)
                data.Value = data.DefaultValue;
            return Ok();
        }

        /// <summary>Resets the unit: forced outputs fall back to their normal state.</summary>
        public int Reset(string kind)
        {
            if (kind != "powerOn" && kind != "keyOn" && kind != "softwareReset")
                return Error(Result.InvalidArg, "Unknown reset " + kind, ErrorGroup.Ecu, ErrorAction.NoAction);
            if (!Reachable())
                return LastError.Code;
            foreach (UserData data in Unit.IOs.Values)
                data.Value = data.DefaultValue;
            Unit.ResetCount++;
            return Ok();
        }

        /// <summary>Bytes a function will read from the unit, and what it does.</summary>
        public int ReadProgress(string function, string parameters, out string text)
        {
            int values = Unit.Values.Count + Unit.IOs.Count;
            text = "Read " + values + " values from " + Unit.Name + " (" + function + ")";
            return values * 4;
        }

        /// <summary>0 normal, 1 boot, 2 auto, as the unit reports its executing mode.</summary>
        public int GetServerExecutingMode(out int mode)
        {
            mode = 2;
            if (!Reachable())
                return LastError.Code;
            mode = Unit.ExecutingMode;
            return Ok();
        }

        /// <summary>Reads a mode (a named value, or the XPC written that the mode answers) of the unit as text.</summary>
        public int ReadMode(string function, string parameters, out string result)
        {
            result = null;
            if (!Reachable())
                return LastError.Code;
            string xpc;
            if (Unit.ModeXpcs.TryGetValue(function, out xpc))
            {
                Unit.Xpcs.TryGetValue(xpc, out result);
                return Ok();
            }
            UserData data = Find(Unit.Values, function);
            if (data == null)
                return LastError.Code;
            result = data.Enum == null ? data.Value : data.Enum.Texts[System.Array.IndexOf(data.Enum.Values, int.Parse(data.Value))];
            return Ok();
        }

        /// <summary>Duty cycle variables read by the last ReadStatistics.</summary>
        public List<string> ReadDutyCycleIds;

        public int ReadStatistics()
        {
            if (!Reachable())
                return LastError.Code;
            ReadDutyCycleIds = Unit.DutyCycles.Keys.ToList();
            return Ok();
        }

        public int ReadFingerPrint(string section, out UserDataBlock block)
        {
            block = null;
            if (!Reachable())
                return LastError.Code;
            block = Unit.FingerPrints.FirstOrDefault(b => b.Section == section);
            return block != null ? Ok() : Error(Result.Missing, "No fingerprint " + section, ErrorGroup.Ecu, ErrorAction.NoAction);
        }

        /// <summary>Reads the unit's parameters into the specification.</summary>
        public int ReadProperties(Sops sops)
        {
            if (!Reachable())
                return LastError.Code;
            sops.Take(Unit);
            return Ok();
        }

        /// <summary>Writes the specification's parameters for this unit, each within its range, and its XPCs;
        /// the written parameters get the fingerprint of this write.</summary>
        public int WriteProperties(Sops sops, string mode)
        {
            if (mode != "EOL" && mode != "SPAREPART")
                return Error(Result.InvalidArg, "Unknown write mode " + mode, ErrorGroup.Ecu, ErrorAction.NoAction);
            if (!Reachable())
                return LastError.Code;
            SopsEcu ecu;
            if (!sops.Ecus.TryGetValue(Unit.Address, out ecu))
                return Error(Result.Missing, "The SOPS has no " + Unit.Name, ErrorGroup.Sops, ErrorAction.NoAction);
            foreach (Parameter fp in ecu.Fps.Values)
                if (Unit.Parameters.ContainsKey(fp.Name) && !Sops.InRange(Unit.Parameters[fp.Name].Range, fp.Value))
                    return Error(Result.InvalidArg, fp.Name + " is out of range", ErrorGroup.Sops, ErrorAction.NoAction);
            Unit.AddFingerPrint(mode);
            string fingerPrint = Unit.FingerPrints[Unit.FingerPrints.Count - 1].Section;
            foreach (Parameter fp in ecu.Fps.Values)
                if (Unit.Parameters.ContainsKey(fp.Name))
                {
                    Unit.Parameters[fp.Name].Value = fp.Value;
                    Unit.Parameters[fp.Name].FingerPrint = fp.FingerPrint = fingerPrint;
                }
            foreach (Xpc xpc in sops.Xpcs.Values)
                Unit.Xpcs[xpc.Name] = xpc.Value;
            return Ok();
        }

        /// <summary>Gives the specification the unit's parameters it lacks; answers the names taken.</summary>
        public int AdjustProperties(Sops sops, out UserDataBlock adjusted)
        {
            adjusted = new UserDataBlock("Adjusted " + Unit.Name);
            if (!Reachable())
                return LastError.Code;
            SopsEcu ecu;
            if (!sops.Ecus.TryGetValue(Unit.Address, out ecu))
            {
                sops.Take(Unit);
                ecu = sops.Ecus[Unit.Address];
                foreach (Parameter p in ecu.Fps.Values)
                    adjusted.Items.Add(new UserData(p.Name, "String", p.Value));
                return Ok();
            }
            foreach (Parameter p in Unit.Parameters.Values)
                if (!ecu.Fps.ContainsKey(p.Name))
                {
                    ecu.Fps[p.Name] = Sops.Copy(p);
                    adjusted.Items.Add(new UserData(p.Name, "String", p.Value));
                }
            return Ok();
        }

        public int ReadSopsData(out Sops sops)
        {
            sops = null;
            if (!Reachable())
                return LastError.Code;
            if (Unit.StoredSops == null)
                return Error(Result.Missing, Unit.Name + " holds no SOPS", ErrorGroup.Sops, ErrorAction.NoAction);
            sops = Unit.StoredSops.Clone();
            return Ok();
        }

        public int WriteSopsData(Sops sops)
        {
            if (!Reachable())
                return LastError.Code;
            Unit.StoredSops = sops.Clone();
            Unit.AddFingerPrint("SOPS");
            return Ok();
        }

        public int EraseSopsData()
        {
            if (!Reachable())
                return LastError.Code;
            Unit.StoredSops = null;
            return Ok();
        }

        public int ReadFaultCodes(out List<FaultCode> codes)
        {
            codes = null;
            if (!Reachable())
                return LastError.Code;
            codes = Unit.FaultCodes.ToList();
            return Ok();
        }

        public int ClearFaultCodes()
        {
            if (!Reachable())
                return LastError.Code;
            Unit.FaultCodes.RemoveAll(f => !f.Active);
            return Ok();
        }
    }
}
