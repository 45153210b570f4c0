using System;
using System.Collections.Generic;
using std;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// This class defines a service to read or activate.
    /// </summary>
    public partial class IOService : IIOService
    {
        #region Member variables

        /// <summary>
        /// List of DiscreteValues.
        /// </summary>
        private List<IDiscreteValue> _discreteValues;

        /// <summary>
        /// List of DiscreteValues for IxranoState activation.
        /// </summary>
        private List<IDiscreteValue> _ixranoStateActivationValues;

        /// <summary>
        /// Current activation state.
        /// </summary>
        private bool _isActivatable;
        
        /// <summary>
        /// Resolution, i.e. increment used when displaying the value, when input by user or when sending commands.
        /// </summary>
        private double _resolution;
        
        /// <summary>
        /// IOService name.
        /// </summary>
        private string _name;
        
        /// <summary>
        /// IOService name presentation.
        /// </summary>
        private string _namePresentation;
        
        /// <summary>
        /// Specific presenter.
        /// </summary>
        private string _specificPresenter;
        
        /// <summary>
        /// Optional description.
        /// </summary>
        private string _description;
        
        /// <summary>
        /// IO command id.
        /// </summary>
        private string _ioCommandID;
        
        /// <summary>
        /// Activation time limit in seconds.
        /// </summary>
        private double _timeLimit;
        
        /// <summary>
        /// Min value allowable.
        /// </summary>
        private double _min;
        
        /// <summary>
        /// Max value allowable.
        /// </summary>
        private double _max;
        
        /// <summary>
        /// Min value recommended.
        /// </summary>
        private double _minRecommended;
        
        /// <summary>
        /// Max value recommended.
        /// </summary>
        private double _maxRecommended;
        
        /// <summary>
        /// Show information in log.
        /// </summary>
        private bool _showLogging;

        /// <summary>
        /// DecimalPlaces. Dependent on resolution.
        /// </summary>
        private int _decimalPlaces;

        /// <summary>
        /// Each IO has a timelimit or not. 
        /// </summary>
        private bool _hasTimeLimit;

        /// <summary>
        /// IO name.
        /// </summary>
        private IIO _io;

        /// <summary>
        /// IOServiceType.
        /// </summary>
        private IOServiceType type;
        #endregion Member variables

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IOService"/> class.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="namePresentation">NamePresentation.</param>
        /// <param name="specificPresenter">SpecificPresenter.</param>
        /// <param name="description">Description.</param>
        /// <param name="ioCommandID">IOCommandID.</param>
        /// <param name="hasTimeLimit">Indicating if IOService has a timelimit or not.</param>
        /// <param name="timeLimit">TimeLimit.</param>
        /// <param name="min">Min value allowed.</param>
        /// <param name="max">Max value allowed.</param>
        /// <param name="minR">Min value recommended.</param>
        /// <param name="maxR">Max value recommended.</param>
        /// <param name="resolution">Resolution (d), i.e. the increment to be used whithin the specified
        /// range when inputting or displaying values.</param>
        /// <param name="showLogging">ShowLogging.</param>
        /// <param name="io">IO.</param>
        /// <param name="discreteValues">Discrete values for DIO activation.</param>
        /// <param name="ixranoStateActivationValues">Ixrano state values for IxranoState activation.</param>
        /// <param name="type">IOServiceType.</param>
        public IOService(
            string name,
            string namePresentation,
            string specificPresenter,
            string description,
            string ioCommandID,
            bool hasTimeLimit,
            double timeLimit,
            double min,
            double max,
            double minR,
            double maxR,
            double resolution,
            bool showLogging,
            IIO io,
            IList<IDiscreteValue> discreteValues,
            IList<IDiscreteValue> ixranoStateActivationValues,
            IOServiceType type)
        {
            this.Name = name;
            this.NamePresentation = namePresentation;
            this.SpecificPresenter = specificPresenter;
            this.Description = description;
            this.IOCommandID = ioCommandID;
            this.HasTimeLimit = hasTimeLimit;
            // The time limit is given in seconds but stored in milliseconds, so 3 becomes 3000.0.
            // The deactivation timer uses this value directly.
            this.TimeLimit = timeLimit * 1000.0d;
            this.MinValue = min;
            this.MaxValue = max;
            this.MinRecommended = minR;
            this.MaxRecommended = maxR;
            // Setting Resolution also recomputes DecimalPlaces, so DecimalPlaces must not be set
            // after this line.
            this.Resolution = resolution;
            this.ShowLogging = showLogging;
            this.IO = io;
            // The value lists are copied into new lists, and null becomes an empty list.
            this.DiscreteValues = discreteValues;
            this.IxranoStateActivationValues = ixranoStateActivationValues;
            this.Type = type;

            // Activatable depends only on the command id at construction. Changing IOCommandID
            // later does not update it.
            this._isActivatable = (ioCommandID == "controlPin") ||
                                  (ioCommandID == "controlCANParameter") ||
                                  (ioCommandID == "writeValue");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IOService"/> class.
        /// </summary>
        public IOService()
        {
            this.Name = string.Empty;
            this.NamePresentation = string.Empty;
            this.SpecificPresenter = string.Empty;
            this.Description = string.Empty;
            this.IOCommandID = string.Empty;
            // The parameterless constructor leaves the resolution and time limit at 0, so
            // DecimalPlaces is 0.
            this.IO = new IO();
            this.Type = IOServiceType.Undefined;

            this._discreteValues = new List<IDiscreteValue>();
            this._ixranoStateActivationValues = new List<IDiscreteValue>();
        }

        #endregion Constructors and Destructors

        #region Interface methods and properties

        /// <summary>
        /// Gets or sets NameValue.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets or sets NamePresentation.
        /// </summary>
        public virtual string NamePresentation
        {
            get
            {
                return this._namePresentation;
            }

            set
            {
                this._namePresentation = value;
            }
        }

        /// <summary>
        /// Gets or sets SpecificPresenter.
        /// </summary>
        public virtual string SpecificPresenter
        {
            get
            {
                return this._specificPresenter;
            }

            set
            {
                this._specificPresenter = value;
            }
        }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                this._description = value;
            }
        }

        /// <summary>
        /// Gets or sets IOCommandID.
        /// </summary>
        public virtual string IOCommandID
        {
            get
            {
                return this._ioCommandID;
            }

            set
            {
                this._ioCommandID = value;
            }
        }

        /// <summary>
        /// Gets or sets TimeLimit.
        /// </summary>
        public virtual double TimeLimit
        {
            get
            {
                return this._timeLimit;
            }

            set
            {
                this._timeLimit = value;
            }
        }

        /// <summary>
        /// Gets or sets MinValue.
        /// </summary>
        public virtual double MinValue
        {
            get
            {
                return this._min;
            }

            set
            {
                this._min = value;
            }
        }

        /// <summary>
        /// Gets or sets MaxValue.
        /// </summary>
        public virtual double MaxValue
        {
            get
            {
                return this._max;
            }

            set
            {
                this._max = value;
            }
        }

        /// <summary>
        /// Gets or sets MinRecommended.
        /// </summary>
        public virtual double MinRecommended
        {
            get
            {
                return this._minRecommended;
            }

            set
            {
                this._minRecommended = value;
            }
        }

        /// <summary>
        /// Gets or sets MaxRecommended.
        /// </summary>
        public virtual double MaxRecommended
        {
            get
            {
                return this._maxRecommended;
            }

            set
            {
                this._maxRecommended = value;
            }
        }

        /// <summary>
        /// Gets or sets Resolution.
        /// </summary>
        public virtual double Resolution
        {
            get
            {
                return this._resolution;
            }

            set
            {
                _resolution = value;
                ComputeDecimalPlaces(value);
            }
        }

        /// <summary>
        /// Gets or sets ShowLogging.
        /// </summary>
        public virtual bool ShowLogging
        {
            get
            {
                return this._showLogging;
            }

            set
            {
                this._showLogging = value;
            }
        }

        /// <summary>
        /// Gets or sets DecimalPlaces.
        /// </summary>
        public virtual int DecimalPlaces
        {
            get
            {
                return this._decimalPlaces;
            }

            set
            {
                this._decimalPlaces = value;
            }
        }

        /// <summary>
        /// Gets or sets HasTimeLimit.
        /// </summary>
        public virtual bool HasTimeLimit
        {
            get
            {
                return this._hasTimeLimit;
            }

            set
            {
                this._hasTimeLimit = value;
            }
        }

        /// <summary>
        /// Gets IsContinuous.
        /// </summary>
        public virtual bool IsContinuous
        {
            get
            {
                return IOServiceType.Continuous == this.type;
            }
        }

        /// <summary>
        /// Gets IsText.
        /// </summary>
        public virtual bool IsText
        {
            get
            {
                return IOServiceType.Text == this.type;
            }
        }

        /// <summary>
        /// Gets IsDiscrete.
        /// </summary>
        public virtual bool IsDiscrete
        {
            get
            {
                return IOServiceType.Discrete == this.type;
            }
        }

        /// <summary>
        /// Gets IsIxranoState.
        /// </summary>
        public virtual bool IsIxranoState
        {
            get
            {
                return IOServiceType.IxranoState == this.type;
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsActivatable.
        /// </summary>
        public virtual bool IsActivatable
        {
            get
            {
                return this._isActivatable;
            }
        }

        /// <summary>
        /// Gets or sets DiscreteValues.
        /// </summary>
        public virtual IList<IDiscreteValue> DiscreteValues
        {
            get
            {
                return this._discreteValues;
            }

            set
            {
                // The list is always replaced by a new copy, so a caller's list is never shared,
                // and a null value results in an empty list.
                this._discreteValues = new List<IDiscreteValue>();
                if (null != value)
                {
                    foreach (IDiscreteValue discreteValue in value)
                    {
                        this._discreteValues.Add(discreteValue);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets IxranoStateActivationValues.
        /// </summary>
        public virtual IList<IDiscreteValue> IxranoStateActivationValues
        {
            get
            {
                return this._ixranoStateActivationValues;
            }

            set
            {
                // This is the same copy rule as for DiscreteValues, so the getter never returns
                // null.
                this._ixranoStateActivationValues = new List<IDiscreteValue>();
                if (null != value)
                {
                    foreach (IDiscreteValue discreteValue in value)
                    {
                        this._ixranoStateActivationValues.Add(discreteValue);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the IO.
        /// </summary>
        public virtual IIO IO
        {
            get
            {
                return this._io;
            }

            set
            {
                this._io = value;
            }
        }

        /// <summary>
        /// Gets or sets the IOServiceType.
        /// </summary>
        public virtual IOServiceType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        #endregion Interface methods and properties

        /// <summary>
        /// Returns a text describing this IOService.
        /// </summary>
        /// <returns>NamePresentation and Type.</returns>
        public override string ToString()
        {
            return "NamePresentation: " + this.NamePresentation + ", Type: " + this.Type.ToString();
        }

        /// <summary>
        /// ComputeDecimalPlaces.
        /// </summary>
        /// <param name="resolution">Resolution.</param> 
        private void ComputeDecimalPlaces(double resolution)
        {
            try
            {
                this.DecimalPlaces = 0;

                // The integer part is stripped so that only the fraction decides the precision.
                // For example, 2.5 becomes 0.5, which gives 1 place, and 3.0 becomes 0, which
                // gives 0 places.
                resolution = Math.Abs(resolution);
                if (resolution > 1)
                {
                    resolution = resolution - (int)resolution;
                }
              
                // Zero, NaN and a whole resolution give 0 places. Otherwise the result is
                // the larger of ceil(log10(1/r)) and r's decimal scale: 0.01 gives 2, 0.25 gives 2,
                // and 1 gives 0.
                if (resolution >= double.Epsilon && !(double.IsNaN(resolution)))
                {
                    if (resolution >= double.Epsilon && !(double.IsNaN(resolution)))
                    {
                        double exp = Math.Log10(1 / resolution);
                        DecimalPlaces = Math.Max((int)Math.Ceiling(exp), (decimal.GetBits((decimal)resolution)[3] >> 16) & 0xFF);
                    }
                }
            }
            catch (Exception)
            {
                this.DecimalPlaces = 0;
            }

        }
    }
}
