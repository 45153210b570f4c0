using System.Collections.Generic;
using Ixrano.Sdp.ResourceFramework;
using Ixrano.Sdp.Ecu.Facade.Resource;
namespace Ixrano.Sdp.Ecu.Resource
{
    /// <summary>
    /// Holds IO server data
    /// </summary>
    public class IOService : IIOService
    {
        #region Constructor(s)
        /// <summary>
        /// The full constructor sets every field. With the PLC-only constructor, the string fields
        /// other than the command id start empty, so their getters read them from the PLC.
        /// </summary>
        private string _name = string.Empty, _namePresentation = string.Empty, _specificPresenter = string.Empty,
            _commandType = string.Empty, _commandId, _description = string.Empty;
        private double _minValue = double.NaN, _maxValue = double.NaN, _minR, _maxR;
        private bool? _hasTimeLimit = null;
        private double _timeLimit = double.NaN;
        private IPLC _plc;

        /// <summary>
        /// Initializes a new instance of the <see cref="IOService"/> class.
        /// </summary>
        /// <param name="plc">The PLC object.</param>
        public IOService(IPLC plc) { _plc = plc; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IOService"/> class.
        /// </summary>
        /// <param name="name">Name as it appears from database.</param>
        /// <param name="namePresentation">Name to be shown.</param>
        /// <param name="specificPresenter">Name of specific the presenter.</param>
        /// <param name="commandId">CommandId to use.</param>
        /// <param name="description">Description</param>
        /// <param name="hasTimeLimit">Does this one have a timelimit?</param>
        /// <param name="timeLimit">In seconds</param>
        /// <param name="resolution">Resolution</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <param name="minR">Minimum recommended value.</param>
        /// <param name="maxR">Maximum recommended value.</param>
        /// <param name="showLogging">Whether logging is desired.</param>
        /// <param name="type">Type of IO service</param>
        /// <param name="ioServiceNative">Service native ptr</param>
        /// <param name="commandType">Service command type, used to distinguish automatic from manual</param>
        public IOService(string name, string namePresentation, string specificPresenter, string commandId,
                        string description, bool hasTimeLimit, double timeLimit, double resolution, double min, double max,
                        double minR, double maxR,
                        bool showLogging, IIO io, List<DiscreteValue> discreteValueList,
                        List<DiscreteValue> discreteVariableList, IOServiceType type, System.IntPtr ioServiceNative, string commandType)
        {
            Name = name;
            NamePresentation = namePresentation;
            SpecificPresenter = specificPresenter;
            CommandId = commandId;
            Description = description;
            HasTimeLimit = hasTimeLimit;
            TimeLimit = timeLimit;
            Resolution = resolution;
            MinValue = min;
            MaxValue = max;
            MinRecommended = minR;
            MaxRecommended = maxR;
            ShowLogging = showLogging;
            IO = io;
            DiscreteValueList = discreteValueList;
            DiscreteVariableList = discreteVariableList;
            Type = type;
            IoServiceNative = ioServiceNative;
            CommandType = commandType;
            DecimalPlaces = ResolutionToDecimalPlaces(resolution);
        }
        #endregion
        #region Conversion methods

        /// <summary>
        /// Converts a resolution to the number of decimal places.
        /// </summary>
        private int ResolutionToDecimalPlaces(double resolution)
        {
            // The sign is ignored and the integer part dropped; zero or NaN gives 0. Examples:
            // 0.01 gives 2; 0.25 gives 2; 0.5 gives 1; 3 gives 0.
            try
            {
                int decimals = 0;
                resolution = System.Math.Abs(resolution);
                // e.g. 2.5 would turn to resolution = 0.5
                if (resolution > 1)
                {
                    int i = (int)resolution;
                    resolution -= i;
                }
                if (resolution < double.Epsilon || double.IsNaN(resolution))
                {
                    return 0;
                }
                decimal frac = (decimal)resolution;
                while (frac != System.Math.Truncate(frac))
                {
                    frac *= 10;
                    decimals++;
                }
                return decimals;
            }
            catch (System.Exception)
            {
                // Any failure yields 0 decimal places instead of throwing.
                return 0;
            }
        }

        #endregion
        #region Properties
        /// <summary>
        /// Name of IO service.
        /// </summary>
        public string Name
        {
            get
            {
                // Only an empty string triggers the PLC lookup; null is returned as it is. A
                // missing attribute makes ToString throw here, unlike the getters below that check
                // for null.
                if (_name == string.Empty)
                {
                    _name = _plc.GetAttribute("Name").ToString();
                }
                return _name;
            }
            set { _name = value; }
        }

        /// <summary>
        /// Presentation name.
        /// </summary>
        public string NamePresentation
        {
            get
            {
                if (_namePresentation == string.Empty)
                {
                    _namePresentation = _plc.GetAttribute("NamePresentation").ToString();
                }
                return _namePresentation;
            }
            set { _namePresentation = value; }
        }

        /// <summary>
        /// The specific presenter's name.
        /// </summary>
        public string SpecificPresenter
        {
            get
            {
                if (_specificPresenter == string.Empty)
                {
                    // If the attribute is missing, the value stays empty and the lookup is
                    // repeated on the next access.
                    IGDT sp = _plc.GetAttribute("SpecificPresenter");
                    if (sp != null)
                        _specificPresenter = sp.ToString();
                }
                return _specificPresenter;
            }
            set { _specificPresenter = value; }
        }

        /// <summary>
        /// The command type.
        /// </summary>
        public string CommandType
        {
            get
            {
                if (_commandType == string.Empty)
                {
                    IGDT ct = _plc.GetAttribute("CommandType");
                    if (ct != null)
                    {
                        _commandType = ct.ToString();
                    }
                }
                return _commandType;
            }
            set { _commandType = value; }
        }

        /// <summary>
        /// CommandId string as in the MultiVariant database
        /// </summary>
        public string CommandId
        {
            get { return _commandId; }
            set { _commandId = value; }
        }
        /// <summary>
        /// Command description.
        /// </summary>
        public string Description
        {
            get
            {
                if (_description == string.Empty)
                {
                    IGDT desc = _plc.GetAttribute("Description");
                    if (desc != null)
                        _description = desc.ToString();
                }
                return _description;
            }
            set { _description = value; }
        }

        /// <summary>
        /// Timelimit of command. This indicates the maximum time the command
        /// should take to complete. User may also be warned if exceeding this
        /// limit.
        /// </summary>
        public double TimeLimit
        {
            get
            {
                if (_plc != null && double.IsNaN(_timeLimit))
                {
                    IGDT tl = _plc.GetAttribute("TimeLimit");
                    if (tl != null)
                        _timeLimit = (double)tl.ToDouble();
                }
                return _timeLimit;
            }
            set { _timeLimit = value; }
        }

        /// <summary>
        /// Does this command have a timelimit?
        /// </summary>
        public bool HasTimeLimit
        {
            get
            {
                // Null means not yet decided. Only then does the presence of a TimeLimit attribute
                // decide, and the answer is cached.
                if (_hasTimeLimit == null)
                {
                    IGDT tl = _plc.GetAttribute("TimeLimit");
                    if (tl != null)
                        _hasTimeLimit = true;
                    else
                        _hasTimeLimit = false;
                }
                return (bool)_hasTimeLimit;
            }
            set { _hasTimeLimit = value; }
        }

        /// <summary>
        /// Minimum value of command.
        /// </summary>
        public double MinValue
        {
            get
            {
                if (_plc != null && double.IsNaN(_minValue))
                {
                    IGDT min = _plc.GetAttribute("MinValue");
                    if (min != null)
                        _minValue = (double)min.ToDouble();
                }
                return _minValue;
            }
            set { _minValue = value; }
        }

        /// <summary>
        /// Maximum value of command.
        /// </summary>
        public double MaxValue
        {
            get
            {
                if (_plc != null && double.IsNaN(_maxValue))
                {
                    IGDT max = _plc.GetAttribute("MaxValue");
                    if (max != null)
                        _maxValue = (double)max.ToDouble();
                }
                return _maxValue;
            }
            set { _maxValue = value; }
        }

        /// <summary>
        /// Minimum recommended value of command.
        /// </summary>
        public double MinRecommended
        {
            get
            {
                // The recommended bounds are plain fields with no PLC lookup.
                return _minR;
            }
            set { _minR = value; }
        }

        /// <summary>
        /// Maximum recommended value of command.
        /// </summary>
        public double MaxRecommended
        {
            get
            {
                return _maxR;
            }
            set { _maxR = value; }
        }

        /// <summary>
        /// Whether logging is desired.
        /// </summary>
        public bool ShowLogging { get; private set; }

        /// <summary>
        /// Decimals which may be shown to user.
        /// </summary>
        public int DecimalPlaces { get; private set; }

        /// <summary>
        /// Minimum displayable unit of the parameter.
        /// </summary>
        public double Resolution { get; private set; }

        /// <summary>
        /// IO Signal associated with this command.
        /// Used when displaying and setting values.
        /// </summary>
        public IIO IO { get; private set; }

        /// <summary>
        /// List populated with possible discrete values.
        /// </summary>
        public ICollection<DiscreteValue> DiscreteValueList { get; private set; }

        /// <summary>
        /// List populated with possible discrete values
        /// </summary>
        public ICollection<DiscreteValue> DiscreteVariableList { get; private set; }

        /// <summary>
        /// Type of IO service.
        /// </summary>
        public IOServiceType Type { get; private set; }

        /// <summary>
        /// Service native pointer
        /// </summary>
        public System.IntPtr IoServiceNative { get; private set; }
        #endregion
    }
}
