using System;
using System.Collections.Generic;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class ReadProgressHandler
    {
        /// <summary>
        /// Reads the command of a progress step through the request handler; finishValues are the
        /// read values that end the reading.
        /// </summary>
        public ReadProgressHandler(GuidedMethodModelWrapper model, IStepRequestHandler requestHandler, string progressType, ICommandArgument command, List<string> finishValues, int indexInResult, double frequency)
        {
            _model = model;
            _requestHandler = requestHandler;
            _readProgressName = progressType;
            _finishValues = finishValues ?? new List<string>();
            _indexInResult = indexInResult;
            _frequency = frequency;
            SetMode(command);
        }

        /// <summary>
        /// A request round is done: a read value that is one of the finish values stops the
        /// reading; otherwise the progress shows the value (continuous) or keeps pending.
        /// </summary>
        public void RequestPerformed(List<string> requests, List<IntPtr> exceptions)
        {
            if (_isFinished || requests == null || _indexInResult < 0 || _indexInResult >= requests.Count)
            {
                return;
            }
            if (exceptions != null && exceptions.Count > _indexInResult && exceptions[_indexInResult] != IntPtr.Zero)
            {
                return;
            }
            string value = requests[_indexInResult];
            if (value != _prevValue)
            {
                _prevValue = value;
                double number;
                if (_continuousMode && double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                {
                    Value = number;
                }
                ProgressText = value;
            }
            if (_finishValues.Contains(value))
            {
                StopReading();
            }
        }
    }
}
