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
        /// The read progress of a step's definition: its specific service is read on its server
        /// through the server's step request handler, recurring at the definition's frequency.
        /// </summary>
        internal static unsafe ReadProgressHandler Read(GuidedMethodModelWrapper model, GuidedMethods.Entities.ReadProgressDefinition* progress)
        {
            Ecu2.IServer** server = Module1.ReadProgress_GetServer(progress);
            ISpecificService service = Module1.ResolveSpecificService(Module1.ReadProgress_GetService(progress));
            IStepRequestHandler requestHandler = NativeInterface.GetECUFactory().Marshal<IStepRequestHandler>((IntPtr)(*(void**)server));
            ReadProgressHandler handler = new ReadProgressHandler(model, requestHandler, Module1.ToManagedString(Module1.GetProgressValues(progress)),
                service.Output, Module1.GetProgressNames(progress), Module1.GetProgressIndex(progress), Module1.GetProgressFraction(progress));
            handler._server = *server;
            requestHandler.SetTimeBetweenRequests(handler.PeriodTime);
            requestHandler.InvokeRecurring(new List<ISpecificService> { service }, handler);
            return handler;
        }

        /// <summary>
        /// The step is left: its requests stop.
        /// </summary>
        internal void Release()
        {
            _requestHandler.StopRunningRequests();
            _requestHandler.Dispose();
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
