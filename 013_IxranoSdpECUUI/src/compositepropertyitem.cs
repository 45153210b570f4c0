using System;
using System.ComponentModel;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.ECU.UI
{
    public class CompositePropertyItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Selects which axis the Get*Value methods read. Any other value, such as an int cast to
        /// this enum, makes those methods throw ArgumentOutOfRangeException.
        /// </summary>
        internal enum AxisType
        {
            XAxis,
            YAxis
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Both arguments and their Enterprise objects must be non-null, because they are
        /// dereferenced here at once.
        /// </summary>
        internal CompositePropertyItem(SdpFp x, SdpFp y)
        {
            X = x;
            Y = y;

            // Every property change on either axis is relayed as a PropertyStatus change, not only
            // status changes, so bindings re-read the combined status.
            X.PropertyChanged += XorYPropertyChanged;
            Y.PropertyChanged += XorYPropertyChanged;

            // If X and Y share one Enterprise instance, the handler is attached twice, so each
            // re-initialization raises X and Y twice.
            X.Enterprise.ReIntializeChanged += EnterpriseReIntializeChangedOf;
            Y.Enterprise.ReIntializeChanged += EnterpriseReIntializeChangedOf;
        }

        /// <summary>
        /// The CalibrationDataModel is re-initialized
        /// </summary>
        private void EnterpriseReIntializeChangedOf(object sender, EventArgs args)
        {
            // The X and Y references themselves do not change here; the notifications only make
            // bindings re-read values through them.
            OnPropertyChanged("X");
            OnPropertyChanged("Y");
        }

        /// <summary>
        /// The subscriptions are made only in the constructor on the original objects, so assigning
        /// a new X through the internal setter does not move them.
        /// </summary>
        public SdpFp X
        {
            get;
            internal set;
        }

        public SdpFp Y
        {
            get;
            internal set;
        }

        /// <summary>
        /// Decides whether the X helpers read through the int cast or the decimal cast.
        /// </summary>
        internal bool IsXIntVector
        {
            get
            {
                return X is SdpFpIntVector;
            }
        }

        internal bool IsYIntVector
        {
            get
            {
                return Y is SdpFpIntVector;
            }
        }

        /// <summary>
        /// Changed outranks Programmed and Programmed outranks Unchanged, so one changed axis makes the pair
        /// Changed even while the other is programmed.
        /// </summary>
        public PropertyStatus PropertyStatus
        {
            get
            {
                // For example, X Unchanged and Y Programmed gives Programmed, and X and Y both
                // Unchanged gives Unchanged.
                if (X.PropertyStatus == PropertyStatus.Changed || Y.PropertyStatus == PropertyStatus.Changed)
                {
                    return PropertyStatus.Changed;
                }

                if (X.PropertyStatus == PropertyStatus.Programmed || Y.PropertyStatus == PropertyStatus.Programmed)
                {
                    return PropertyStatus.Programmed;
                }

                return PropertyStatus.Unchanged;
            }
        }

        /// <summary>
        /// Dispatches on the axis only; the int-or-decimal choice is made in the per-axis helper.
        /// </summary>
        internal double GetMinValue(AxisType axisType)
        {
            switch (axisType)
            {
                case AxisType.XAxis:
                    {
                        return GetMinValueX();
                    }
                case AxisType.YAxis:
                    {
                        return GetMinValueY();
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("axisType");
                    }
            }
        }

        /// <summary>
        /// An axis that is neither SdpFpIntVector nor SdpFpDecimalVector fails the decimal cast
        /// with InvalidCastException.
        /// </summary>
        private double GetMinValueX()
        {
            if (IsXIntVector)
            {
                return Convert.ToDouble(FpIntVectorX.MinValue);
            }

            return Convert.ToDouble(FpDecimalVectorX.MinValue);
        }

        private double GetMinValueY()
        {
            if (IsYIntVector)
            {
                return Convert.ToDouble(FpIntVectorY.MinValue);
            }

            return Convert.ToDouble(FpDecimalVectorY.MinValue);
        }

        internal double GetMaxValue(AxisType axisType)
        {
            switch (axisType)
            {
                case AxisType.XAxis:
                    {
                        return GetMaxValueX();
                    }
                case AxisType.YAxis:
                    {
                        return GetMaxValueY();
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("axisType");
                    }
            }
        }

        private double GetMaxValueX()
        {
            if (IsXIntVector)
            {
                return Convert.ToDouble(FpIntVectorX.MaxValue);
            }

            return Convert.ToDouble(FpDecimalVectorX.MaxValue);
        }

        private double GetMaxValueY()
        {
            if (IsYIntVector)
            {
                return Convert.ToDouble(FpIntVectorY.MaxValue);
            }

            return Convert.ToDouble(FpDecimalVectorY.MaxValue);
        }

        internal double GetNewValue(AxisType axisType)
        {
            switch (axisType)
            {
                case AxisType.XAxis:
                    {
                        return GetNewValueX();
                    }
                case AxisType.YAxis:
                    {
                        return GetNewValueY();
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("axisType");
                    }
            }
        }

        private double GetNewValueX()
        {
            if (IsXIntVector)
            {
                return Convert.ToDouble(FpIntVectorX.NewValue);
            }

            return Convert.ToDouble(FpDecimalVectorX.NewValue);
        }

        private double GetNewValueY()
        {
            if (IsYIntVector)
            {
                return Convert.ToDouble(FpIntVectorY.NewValue);
            }

            return Convert.ToDouble(FpDecimalVectorY.NewValue);
        }

        /// <summary>
        /// The exception reports the parameter name "ct", matching this method's signature.
        /// </summary>
        internal double GetDefaultValue(AxisType ct)
        {
            switch (ct)
            {
                case AxisType.XAxis:
                    {
                        return GetDefaultValueX();
                    }
                case AxisType.YAxis:
                    {
                        return GetDefaultValueY();
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException("ct");
                    }
            }
        }

        private double GetDefaultValueX()
        {
            if (IsXIntVector)
            {
                return Convert.ToDouble(FpIntVectorX.DefaultValue);
            }

            return Convert.ToDouble(FpDecimalVectorX.DefaultValue);
        }

        private double GetDefaultValueY()
        {
            if (IsYIntVector)
            {
                return Convert.ToDouble(FpIntVectorY.DefaultValue);
            }

            return Convert.ToDouble(FpDecimalVectorY.DefaultValue);
        }

        /// <summary>
        /// This is a direct cast that throws when X is another type, so the callers check
        /// IsXIntVector first.
        /// </summary>
        private SdpFpIntVector FpIntVectorX
        {
            get
            {
                return (SdpFpIntVector)X;
            }
        }

        private SdpFpIntVector FpIntVectorY
        {
            get
            {
                return (SdpFpIntVector)Y;
            }
        }

        private SdpFpDecimalVector FpDecimalVectorX
        {
            get
            {
                return (SdpFpDecimalVector)X;
            }
        }

        private SdpFpDecimalVector FpDecimalVectorY
        {
            get
            {
                return (SdpFpDecimalVector)Y;
            }
        }

        /// <summary>
        /// The sender and event arguments are ignored; only the combined PropertyStatus is reported
        /// as changed.
        /// </summary>
        private void XorYPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("PropertyStatus");
        }

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
