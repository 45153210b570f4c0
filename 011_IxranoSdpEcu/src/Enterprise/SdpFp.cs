/*
 * Common base for wrappers of raw ECU function parameters, where most members read straight
 * through to the wrapped IcsFp, so value and status always reflect its current state. The
 * constructor joins the parameter's range into a display string. PhysicalQuantity is assigned from
 * outside after construction, and CreateProperty sets it before calling Intialize; it must be
 * present before Unit or ScommUnit are read. Changes are announced through PropertyChanged and
 * ReIntializeChanged.
 */
using System;
using System.Linq;
using Ixrano.Sdp.ConditionFrameworkWrapper;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;
using System.Runtime.CompilerServices;
using Ixrano.Sdp.Measurement.Facade.Resource;
using Ixrano.Sdp.Measurement;
using System.ComponentModel;
using Ixrano.Sdp.LogHandler;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    public abstract class SdpFp : INotifyPropertyChanged, ISdpFp
    {
        private IUnit _scommUnit;
        public event PropertyChangedEventHandler PropertyChanged;

        internal abstract void Intialize();
        public event ReIntializeEventHandler ReIntializeChanged;

        public abstract void ReIntialize(IcsFp icsFp);

        protected SdpFp(IcsFp icsFp)
        {
            IcsFp = icsFp;
            if(IcsFp != null)
            {
                Range = IcsFp.Range;
                if (Range.Length != 0)
                {
                    int iterator = 0;
                    foreach (var ran in Range)
                    {
                        RangeAsString = RangeAsString + Range[iterator] + ", ";
                        iterator++;
                    }
                    // Entries are joined with ", " and the last separator is cut off: Range {"0",
                    // "100"} gives "0, 100". With an empty range RangeAsString stays null.
                    RangeAsString = RangeAsString.Substring(0, RangeAsString.Length - 2);
                }
            }
        }

        protected void InvokeReIntializeChanged()
        {
            ReIntializeChanged?.Invoke(this, new EventArgs());
        }

        public IcsFp IcsFp { get; internal set; }
        public string Name { get { return IcsFp.Name; } }
        public IProperty Property { get; internal set; }
        public string[] Range { get; private set; }
        public string RangeAsString { get; private set; }
        /// <summary>
        /// Status is kept as an int and compared against the FpStatus values.
        /// </summary>
        public bool CanChange { get { return IcsFp.Status == (int) FpStatus.Ok; } }
        public bool IsReadOnly { get { return IcsFp.Status == (int)FpStatus.ReadOnly; } }
        public bool IsNotValid { get { return IcsFp.Status == (int)FpStatus.NotValid; } }
        public FpStatus Status { get { return (FpStatus)IcsFp.Status; } }
        public FpType Type { get { return (FpType)IcsFp.Type; } }
        public bool IsUpdated
        {
            get
            {
                return IcsFp.IsUpdated();
            }
            // The setter ignores the value and only raises PropertyChanged; the getter asks IcsFp
            // on every read.
            set
            {
                NotifyPropertyChanged("IsUpdated");
            }
        }
        public string RawValue { get { return IcsFp.Value; } }
        public string RawUnit { get { return IcsFp.Unit; } }

        internal string FingerPrintId { get { return IcsFp.FingerPrint; } }

        public IFingerPrint FingerPrint { get; set; }

        public IPhysicalQuantity PhysicalQuantity { get; internal set; }

        public IUnit ScommUnit
        {
            get
            {
                // Resolved once: the raw unit string is looked up in the physical quantity's
                // units, a new unit is created when it is absent, and the result is cached.
                if (_scommUnit == null && !PhysicalQuantity.Units.TryGetValue(IcsFp.Unit, out _scommUnit))
                {
                    _scommUnit = Ixrano.Sdp.Measurement.Factory.CreateUnit(IcsFp.Unit);
                }

                return _scommUnit;
            }
        }

        /// <summary>
        /// The unit from the MIROTO Database
        /// </summary>
        public IUnit Unit
        {
            get
            {
                return PhysicalQuantity.StandardUnit;
            }
        }

        public void SetValue(string value)
        {
            IcsFp.SetValue(value);
        }

        public override string ToString()
        {
            return string.Format("SdpFp Type {0}: {1} Value: {2}", IcsFp.Type, IcsFp.Name, IcsFp.Value);
        }

        protected void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        /// <summary>
        /// Returns the number of decimal places implied by the fractional part. For example, 2.25
        /// gives a fraction of 0.25, which has 2 decimal places.
        /// </summary>
        protected long CalculateDecimalPlaces(decimal res)
        {
            var r = 0;

            try
            {
                var frac = Math.Abs(res);
                // For a value of exactly 1 or below, the whole value is kept, so 1 itself gives
                // 0 decimal places.
                if (frac > 1)
                {
                    // Values outside the int range make this cast throw; the catch then returns 0.
                    frac -= (int)frac;
                }

                // A whole number such as 3.0 leaves a zero fraction and gives 0 places.
                if ((double)frac < Double.Epsilon || Double.IsNaN((double)frac))
                {
                    return r;
                }

                // Each multiplication moves one digit in front of the point, and decimal holds at
                // most 28 fractional digits, so the loop ends: 0.25 becomes 2.5 and then 25,
                // giving 2.
                while (frac != Math.Truncate(frac))
                {
                    frac *= 10;
                    r++;
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
            return r;
        }

    }
}
