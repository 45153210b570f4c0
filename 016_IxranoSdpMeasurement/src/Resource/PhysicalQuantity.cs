/*
 * Adapts one PhysicalQuantity record to IPhysicalQuantity. The name is read once in the
 * constructor, while the presentation name, the standard unit identifier and the unit dictionary
 * are read from the record on first use and cached in fields afterwards. StandardUnit looks up the
 * cached identifier in Units, so the first call to it also builds the unit list.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.Measurement.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Measurement.Resource
{
    internal class PhysicalQuantity : IPhysicalQuantity
    {
        #region Fields and properties

        private Dictionary<string, IUnit> _units;
        private string _namePresentation;
        private string _standardUnitIdentifier;

        private IPLC Plc { get; set; }

        #endregion

        #region Constructor

        public PhysicalQuantity(IPLC plc)
        {
            Plc = plc;
            Name = Plc.GetAttribute("Name").ToString();
        }

        #endregion

        #region IPhysicalQuantity implementation

        public string Name { get; private set; }

        public string NamePresentation
        {
            get
            {
                if (_namePresentation == null)
                {
                    _namePresentation = Plc.GetAttribute("NamePresentation").ToString();
                }
                return _namePresentation;
            }
        }

        public IUnit StandardUnit
        {
            get
            {
                IUnit unit = null;
                // TryGetValue leaves unit null when the record's StandardUnit names no child unit,
                // so callers get null rather than an exception.
                Units.TryGetValue(StandardUnitIdentifier, out unit);
                return unit;
            }
        }

        private string StandardUnitIdentifier
        {
            get
            {
                if (_standardUnitIdentifier == null)
                {
                    _standardUnitIdentifier = Plc.GetAttribute("StandardUnit").ToString();
                }
                return _standardUnitIdentifier;
            }
        }

        public IDictionary<string, IUnit> Units
        {
            get
            {
                if (_units == null)
                {
                    _units = new Dictionary<string, IUnit>(); 
                    List<IPLC> units = Plc.Children;
                    if (units != null)
                    {
                        Unit unit;
                        foreach (var item in units)
                        {
                            // Only children of type "Unit" become entries, keyed by their Name; a
                            // record with no children yields an empty dictionary, and two units
                            // with the same name make Add throw.
                            if (item.Type == "Unit")
                            {
                                unit = new Unit(item, this);
                                _units.Add(unit.Name, unit);
                            }
                        }
                    }
                }
                return _units; 
            }
        }

        #endregion
    }
}
