/*
 * Reads breakpoint axis attributes from an IPLC node on demand. Vector size and physical quantity
 * are read by reference and keep their defaults of 0 and empty string. The axis type is mapped
 * from its name, and the static axis values are collected into a list.
 */
using System.Collections.ObjectModel;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Resource
{
    internal class Breakpoint : IBreakpoint
    {
        private readonly IPLC _plc;
        private ObservableCollection<string> _breakpointAxes;

        public Breakpoint(IPLC plc)
        {
            _plc = plc;
        }

        public int VectorSize
        {
            get
            {
                int size = 0;
                _plc.GetAttribute("VectorSize", ref size);
                return size;
            }
        }

        public string PhysicalQuantity
        {
            get
            {
                string quantity = string.Empty;
                _plc.GetAttribute("PhysicalQuantity", ref quantity);
                return quantity;
            }
        }

        public IcsDutyCycleVariable.AxisType Type
        {
            get
            {
                // Any name that matches none of the five named cases, including NoBreakpoint, maps
                // to NoType.
                var typeString = _plc.GetAttribute("Type").ToString();
                switch (typeString)
                {
                    case "Closed":
                        return IcsDutyCycleVariable.AxisType.Closed;
                    case "Open":
                        return IcsDutyCycleVariable.AxisType.Open;
                    case "Exact":
                        return IcsDutyCycleVariable.AxisType.Exact;
                    case "UpwardsOpen":
                        return IcsDutyCycleVariable.AxisType.UpwardsOpen;
                    case "DownwardsOpen":
                        return IcsDutyCycleVariable.AxisType.DownwardsOpen;
                    case "NoBreakpoint":
                    case "NoType":
                    default:
                        return IcsDutyCycleVariable.AxisType.NoType;
                }
            }
        }

        public ObservableCollection<string> BreakpointAxes
        {
            get
            {
                // The cached collection is reused only when it holds items. An empty result is
                // rebuilt from the PLC on every call and replaces the earlier instance, so a
                // caller holding an earlier empty collection won't see later entries.
                if (_breakpointAxes != null && _breakpointAxes.Count > 0)
                {
                    return _breakpointAxes;
                }
                _breakpointAxes = new ObservableCollection<string>();
                // Each StaticValue attribute becomes one string entry, in the order GetAttributes
                // returns them.
                var atributes = _plc.GetAttributes("StaticValue");
                foreach (var atribute in atributes)
                {
                    _breakpointAxes.Add(atribute.ToString());
                }
                return _breakpointAxes;
            }
        }
    }
}
