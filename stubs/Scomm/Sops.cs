// Stand-in for the native SOPS library (sops.ISops/IEcu/IFp/IXpc/IReconfig: a vehicle's product specification with the parameters of its control units), not the product's code.
using System.Collections.Generic;
using System.Linq;

namespace ScommNative
{
    public class SopsEcu
    {
        public byte Address;
        public string Name, Family, ComplNo;
        public readonly Dictionary<string, Parameter> Fps = new Dictionary<string, Parameter>();
    }

    public class Xpc
    {
        public string Name, Value;
        public bool Updated;
    }

    public class Reconfig
    {
        public string Id, Description, Resolution = "1", Unit = string.Empty, Value;
        public string[] Range = new string[0];
        public ushort Status, Type;
    }

    public class Sops : ErrorSource
    {
        public readonly Dictionary<byte, SopsEcu> Ecus = new Dictionary<byte, SopsEcu>();
        public readonly Dictionary<string, Xpc> Xpcs = new Dictionary<string, Xpc>();
        public readonly List<Reconfig> Reconfigs = new List<Reconfig>();
        public readonly Dictionary<string, string> Info = new Dictionary<string, string>();

        /// <summary>A specification with a copy of every unit's parameters and one reconfiguration per parameter.</summary>
        public static Sops FromVehicle(Vehicle vehicle)
        {
            Sops sops = new Sops();
            sops.Info["ChassisNo"] = vehicle.ChassisNo;
            foreach (ControlUnit unit in vehicle.Units)
                sops.Take(unit);
            return sops;
        }

        /// <summary>Reads a unit's parameters into this specification.</summary>
        public void Take(ControlUnit unit)
        {
            SopsEcu ecu = new SopsEcu { Address = unit.Address, Name = unit.Name, Family = unit.Family, ComplNo = unit.ComplNo };
            foreach (Parameter p in unit.Parameters.Values)
            {
                ecu.Fps[p.Name] = Copy(p);
                // A reconfiguration's id is the unit's name, a dot and the parameter's name, so
                // unit EMS with parameter P gives "EMS.P". Taking the same unit again reuses that
                // entry and only refreshes its Value.
                Reconfig reconfig = Reconfigs.FirstOrDefault(r => r.Id == unit.Name + "." + p.Name);
                if (reconfig == null)
                    Reconfigs.Add(reconfig = new Reconfig { Id = unit.Name + "." + p.Name, Description = p.Description, Unit = p.Unit, Range = p.Range, Resolution = p.Resolution, Status = p.Status, Type = p.ReconfigType });
                reconfig.Value = p.Value;
            }
            Ecus[unit.Address] = ecu;
        }

        /// <summary>Writes the specification as XML: every unit with its parameters, and the XPCs.</summary>
        public int SaveToXml(string fileName)
        {
            // Only unit names and addresses, parameter names and values, and XPC names and values
            // are written. Reconfigs, Info, Family, ComplNo and the other parameter fields stay
            // out of the file.
            new System.Xml.Linq.XElement("Sops",
                Ecus.Values.Select(e => new System.Xml.Linq.XElement("Ecu", new System.Xml.Linq.XAttribute("Name", e.Name), new System.Xml.Linq.XAttribute("Address", e.Address),
                    e.Fps.Values.Select(p => new System.Xml.Linq.XElement("Fp", new System.Xml.Linq.XAttribute("Name", p.Name), new System.Xml.Linq.XAttribute("Value", p.Value ?? string.Empty))))),
                Xpcs.Values.Select(x => new System.Xml.Linq.XElement("Xpc", new System.Xml.Linq.XAttribute("Name", x.Name), new System.Xml.Linq.XAttribute("Value", x.Value ?? string.Empty)))).Save(fileName);
            return Ok();
        }

        /// <summary>The crypto file format is the native library's own: this stand-in cannot write it.</summary>
        public int SaveToCryptoFile(string fileName)
        {
            return Error(Result.Fail, "Crypto SOPS files are not written by the stand-in", ErrorGroup.Sops, ErrorAction.NoAction);
        }

        public Sops Clone()
        {
            Sops copy = new Sops();
            foreach (SopsEcu ecu in Ecus.Values)
            {
                SopsEcu ecuCopy = new SopsEcu { Address = ecu.Address, Name = ecu.Name, Family = ecu.Family, ComplNo = ecu.ComplNo };
                foreach (Parameter fp in ecu.Fps.Values)
                    ecuCopy.Fps[fp.Name] = Copy(fp);
                copy.Ecus[ecu.Address] = ecuCopy;
            }
            foreach (Xpc xpc in Xpcs.Values)
                copy.Xpcs[xpc.Name] = new Xpc { Name = xpc.Name, Value = xpc.Value, Updated = xpc.Updated };
            foreach (Reconfig r in Reconfigs)
                copy.Reconfigs.Add(new Reconfig { Id = r.Id, Description = r.Description, Resolution = r.Resolution, Unit = r.Unit, Value = r.Value, Range = r.Range, Status = r.Status, Type = r.Type });
            foreach (KeyValuePair<string, string> info in Info)
                copy.Info[info.Key] = info.Value;
            return copy;
        }

        public static Parameter Copy(Parameter p)
        {
            return new Parameter { Name = p.Name, Value = p.Value, DefaultValue = p.DefaultValue, Description = p.Description, Unit = p.Unit,
                Resolution = p.Resolution, FingerPrint = p.FingerPrint, Range = (string[])p.Range.Clone(), Status = p.Status, Type = p.Type, Updated = p.Updated };
        }

        public int GetXpc(string name, out Xpc xpc)
        {
            if (Xpcs.TryGetValue(name, out xpc))
                return Ok();
            return Error(Result.Missing, "No XPC " + name, ErrorGroup.Sops, ErrorAction.NoAction);
        }

        public int AddXpc(string name, string value, bool updated)
        {
            if (Xpcs.ContainsKey(name))
                return Error(Result.InvalidArg, "XPC " + name + " exists", ErrorGroup.Sops, ErrorAction.NoAction);
            Xpcs[name] = new Xpc { Name = name, Value = value, Updated = updated };
            return Ok();
        }

        public int RemoveXpc(string name)
        {
            if (!Xpcs.Remove(name))
                return Error(Result.Missing, "No XPC " + name, ErrorGroup.Sops, ErrorAction.NoAction);
            return Ok();
        }

        /// <summary>Sets a reconfiguration's value, and the parameter it stands for, within its range.</summary>
        public int PerformReconfiguration(string id, string value)
        {
            Reconfig reconfig = Reconfigs.FirstOrDefault(r => r.Id == id);
            if (reconfig == null)
                return Error(Result.Missing, "No reconfiguration " + id, ErrorGroup.Sops, ErrorAction.NoAction);
            if (!InRange(reconfig.Range, value))
                return Error(Result.InvalidArg, value + " is outside the range of " + id, ErrorGroup.Sops, ErrorAction.NoAction);
            reconfig.Value = value;
            foreach (SopsEcu ecu in Ecus.Values)
                if (id.StartsWith(ecu.Name + ".") && ecu.Fps.ContainsKey(id.Substring(ecu.Name.Length + 1)))
                    ecu.Fps[id.Substring(ecu.Name.Length + 1)].Value = value;
            return Ok();
        }

        /// <summary>A range is [min, max] for numbers, else the list of allowed values; empty allows all.</summary>
        public static bool InRange(string[] range, string value)
        {
            double v, min, max;
            if (range == null || range.Length == 0)
                return true;
            // A two-item range such as {"0","100"} accepts "42" and refuses "150" or "abc", while
            // {"A","B"} refuses "C". Both numbers are parsed with the current culture.
            if (range.Length == 2 && double.TryParse(range[0], out min) && double.TryParse(range[1], out max))
                return double.TryParse(value, out v) && v >= min && v <= max;
            return range.Contains(value);
        }
    }
}
