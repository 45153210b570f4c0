using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.UserFramework.User;
using System.Windows;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// Handles the operational data read, updates related GUI components.
    /// The class is defined for improve the performance for read progress control.
    /// </summary>
    public partial class ReadProgressHandler : Notifiable, IStepRequestListener
    {
        private GuidedMethodModelWrapper _model;

        private bool _continuousMode = false;
        
        unsafe private Ecu2.IServer* _server;
        
        private IStepRequestHandler _requestHandler = null;

        unsafe private static GuidedMethods.Entities.ServerContentCollection* _serverContentCollection;

        private double _maxValue;

        private double _value;

        private string _progressText;

        private bool _isPendingMode;

        private bool _isFinished;

        private string _readProgressName;

        private List<string> _finishValues;

        private int _indexInResult;

        private double _frequency;

        private string _prevValue;

        /// <summary>
        /// Stops the running read requests and marks the reading as finished.
        /// </summary>
        public void StopReading()
        {
            // The running requests are stopped before the reading is marked finished, so the
            // finished state is never shown while requests are still active.
            _requestHandler.StopRunningRequests();
            _isFinished = true;
            NotifyPropertyChanged("IsFinished");
            // Once the reading has stopped, the step is allowed to move on to the next one.
            _model.StepInformation.HasNextStep = true;
            return;
        }

        /// <summary>
        /// Gets the model content for this instance.
        /// </summary>
        public GuidedMethodModelWrapper Model
        {
            get
            {
                return _model;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public double MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                NotifyPropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets or sets the progress text, which displays the percentage or current read value.
        /// </summary>
        /// <value>The progress text.</value>
        public string ProgressText
        {
            get
            {
                return _progressText;
            }
            set
            {
                _progressText = value;
                NotifyPropertyChanged("ProgressText");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pending mode.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is pending mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsPendingMode
        {
            get
            {
                return _isPendingMode;
            }
            set
            {
                _isPendingMode = value;
                NotifyPropertyChanged("IsPendingMode");
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the instance is finished reading.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return _isFinished;
            }
            set
            {
                _isFinished = value;
                NotifyPropertyChanged("IsFinished");
            }
        }
        
        /// <summary>
        /// Gets or sets the type of the progress.
        /// </summary>
        public string ProgressType
        {
            get
            {
                return _readProgressName;
            }
            // Setting the progress type raises no change notification, so views bound to
            // ProgressType or IsEmpty do not refresh when it changes.
            set
            {
                _readProgressName = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get
            {
                // An instance counts as empty when no progress type has been set, whether it is
                // null or an empty string.
                return string.IsNullOrEmpty(_readProgressName);
            }
        }

        /// <summary>
        /// Returns the progress type, or "Empty" when no progress type is set.
        /// </summary>
        /// <returns>The read progress handler as a string.</returns>
        public override string ToString()
        {
            // Returns "Empty" when no progress type is set, which matches IsEmpty.
            return (string.IsNullOrEmpty(_readProgressName)) ? "Empty" : _readProgressName;
        }

        /// <summary>
        /// Get the enterprise object pointer. 
        /// </summary>
        /// <value>An pointer to the enterprise object.</value>
        public virtual unsafe IntPtr NativePtr
        {
            // This base implementation always returns a zero pointer.
            get { return (IntPtr)0; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether read operation (record) is continuous.
        /// </summary>
        /// <value><c>true</c> if this instance is continuous; otherwise, <c>false</c>.</value>
        public bool IsContinuous
        {
            get
            {
                return _continuousMode;
            }
            // Setting this raises no change notification, while SetMode changes the same field as
            // well.
            set
            {
                _continuousMode = value;
            }
        }

        /// <summary>
        /// Gets the period time in milliseconds.
        /// </summary>
        /// <value>The period time.</value>
        public int PeriodTime
        {
            get
            {
                // A frequency of zero or below would divide by zero or give a negative period, so
                // those cases report a period of 0.
                if (_frequency > 0.0)
                {
                    // Converts a frequency in hertz to a period in milliseconds; for example 4.0
                    // Hz gives 1 / 4 * 1000 = 250 ms. The cast truncates, so 3.0 Hz gives 333, not
                    // 333.33.
                    return (int)(1.0 / _frequency * 1000.0);
                }

                return 0;
            }
        }

        /// <summary>
        /// For variants of a record operational data command instance, reconfigure read progress instance.
        /// </summary>
        /// <param name="command">The command.</param>
        private void SetMode(ICommandArgument command)
        {
            // Only continuous commands get a maximum for the progress bar; all others switch to
            // pending mode, where no maximum is known.
            _continuousMode = command.IsContinuous;
            if (_continuousMode)
            {
                // The backing fields are set directly and each change is announced by hand, so
                // views bound to MaxValue and IsPendingMode still update.
                _maxValue = command.Max;
                NotifyPropertyChanged("MaxValue");
                _isPendingMode = false;
                NotifyPropertyChanged("IsPendingMode");
            }
            else
            {
                _isPendingMode = true;
                NotifyPropertyChanged("IsPendingMode");
            }
        }
    }
}
