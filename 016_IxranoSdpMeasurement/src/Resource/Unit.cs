/*
 * Adapts a unit record to IUnit and exposes the Factor and Offset that the enterprise Manager's
 * conversion formula uses. A record-backed unit reads its name eagerly and its other attributes
 * lazily, caching each once read. A unit made from a bare identifier has no record, carries a
 * fixed presentation text and falls back to factor 1 and offset 0, so a conversion from it only
 * scales and shifts by the target unit.
 */
using System;
using Ixrano.Sdp.Measurement.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Measurement.Resource
{
    internal class Unit : IUnit
    {
        #region Fields and properties

        private decimal? _factor = null;
        private decimal? _offset = null;
        private string _namePresentation;

        private IPLC Plc { get; set; }
        private PhysicalQuantity PhysicalQuantity { get; set; }
        #endregion

        #region Constructor(s)

        public Unit(IPLC plc, PhysicalQuantity physicalQuantity)
        {
            Plc = plc;
            Name = Plc.GetAttribute("Name").ToString();
            PhysicalQuantity = physicalQuantity;
        }

        /// <summary>
        /// Use this constructor when the Unit is not available in the database.
        /// NOTE : This constructor is only for internal use
        /// </summary>
        internal Unit(string identifier)
        {
            Name = identifier;
            // Setting the presentation here means the getter never reaches the absent record for
            // this kind of unit.
            NamePresentation = identifier + " is missing in Database";
        }
        #endregion

        #region IUnit implementation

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
            set
            {
                _namePresentation = value;
            }
        }

        public decimal Factor
        {
            get
            {
                if (!_factor.HasValue)
                {
                    double factor = double.NaN;
                    // A missing record or a missing Factor attribute gives 1, the neutral
                    // multiplier, and that value is cached just like a value read from the record.
                    if (Plc != null && Plc.GetAttribute("Factor", out factor))
                    {
                        _factor = System.Convert.ToDecimal(factor);
                    }
                    else
                    {
                        _factor = 1;
                    }
                }
                return _factor.Value;
            }
        }

        public decimal Offset
        {
            get
            {
                if (!_offset.HasValue)
                {
                    double offset = double.NaN;
                    // Likewise a missing record or Offset attribute gives 0, the neutral shift.
                    if (Plc != null && Plc.GetAttribute("Offset", out offset))
                    {
                        _offset = System.Convert.ToDecimal(offset);
                    }
                    else
                    {
                        _offset = 0;
                    }
                }
                return _offset.Value;
            }
        }
        
        #endregion
    }
}
