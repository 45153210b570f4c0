using System.Collections.ObjectModel;
using Ixrano.Sdp.MVVMFramework;
using msclr.interop;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// Represents a Duty Cycle variable sent from SOPS. Is the actual variable that should be provided during the execution of a DUTY CYCLE in the specified dimension.
    /// </summary>
    public partial class IcsDutyCycleVariable
    {
        /// <summary>
        /// Abblreviations on how ICS_AxisType value names will be abstracted
        /// </summary>
        public enum AxisType
        {
            /// <summary>
            /// The numeric values are meant to match ICS_AxisType, so casting between the two
            /// depends on these exact numbers; do not renumber them.
            /// </summary>
            DOWNWARDS_OPEN = 5,
            UPWARDS_OPEN = 4,
            CLOSED = 3,
            EXACT = 2,
            OPEN = 1,
            NO_BREAKPOINTS = 0,
            // The names the callers use: the breakpoint kinds above, and the value types of an axis.
            Unknown = -1,
            NoType = NO_BREAKPOINTS,
            Open = OPEN,
            Exact = EXACT,
            Closed = CLOSED,
            UpwardsOpen = UPWARDS_OPEN,
            DownwardsOpen = DOWNWARDS_OPEN,
            Boolean = 6,
            Int32 = 7,
            Double = 8,
            Enum = 9,
            String = 10,
        }

        /// <summary>
        /// Native IcsDutyCycleVariable pointer
        /// </summary>
        private unsafe ICS_DutyCycleVariable* _native;
    
        /// <summary>
        /// Abstracted values from the native ICS_DutyCycleVariable class
        /// </summary>
        private string _label;
        private string _uniqueId;
        private string _sampleUnit;
        /// <summary>
        /// The samples collection is exposed directly, so callers can change it, and those changes
        /// are not written back to the native variable.
        /// </summary>
        private ObservableCollection<double> _samples;
        private int _numberOfBreakPointAxes;
        /// <summary>
        /// Dimension and _numberOfBreakPointAxes are plain copies and are not updated if the native
        /// object changes.
        /// </summary>
        private int _dimension;

        /// <summary>
        /// Retrieve the label of this duty cycle variable
        /// </summary>
        public string Label
        {
            get { return _label; }
        }
        /// <summary>
        /// Retrieve the unique id of this duty cycle variable
        /// </summary>
        public string UniqueId
        {
            get { return _uniqueId; }
        }
        /// <summary>
        /// Retrieve the number of breakpoint sin this variable
        /// </summary>
        public int NumberOfBreakpointAxes
        {
            get { return _numberOfBreakPointAxes; }
        }
        /// <summary>
        /// Retrieve the dimension of the axis in which the duty cycle samples should be set
        /// </summary>
        public int Dimension
        {
            get { return _dimension; }
        }
        /// <summary>
        /// Retrieve a string representing which unit the sample should be
        /// </summary>
        public string SampleUnit
        {
            get { return _sampleUnit; }
        }
        /// <summary>
        /// Returns the samples that the appliaction should provide the truck wit hduring execution of this duty cycle variable
        /// </summary>
        public ObservableCollection<double> Samples
        {
            get { return _samples; }
        }
    }
}
