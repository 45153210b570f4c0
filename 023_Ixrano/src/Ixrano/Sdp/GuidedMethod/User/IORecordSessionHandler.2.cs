using System;
using System.Collections.Generic;
using System.IO;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public unsafe partial class IORecordSessionHandler
    {
        /// <summary>
        /// Starts without a record manager: empty until the step gives IOs to record.
        /// </summary>
        public IORecordSessionHandler(GuidedMethodModelWrapper model)
        {
            _model = model;
            _ioServices = new List<ECU.IIOService>();
            isEmpty = true;
            _functor = new Functor();
            _functor.Called += FunctorCalled;
        }

        /// <summary>
        /// Stops a running recording.
        /// </summary>
        private void Uninitialize()
        {
            _functor.Called -= FunctorCalled;
            StopRecording();
        }

        /// <summary>
        /// The record manager took a new sample: the latest value of each recorded IO is handed on.
        /// </summary>
        internal void OnIORecordUpdated()
        {
            EventHandler<IORecordSessionEventArgs> handler = RecordUpdated;
            if (handler == null || _ioRecordMgr == null)
            {
                return;
            }
            for (int i = 0; i < _ioServices.Count; i++)
            {
                handler(this, new IORecordSessionEventArgs(_ioServices[i], Module1.GetLastRecordedValue(_ioRecordMgr, i), null));
            }
        }

        /// <summary>
        /// Asks the view to save the recorded diagram to a new file in the temporary folder.
        /// </summary>
        public void SaveToFile()
        {
            if (_saveInitiated)
            {
                return;
            }
            _saveInitiated = true;
            EventHandler<IORecordSessionEventArgs> handler = SaveDiagram;
            if (handler != null)
            {
                string path = Path.Combine(Path.GetTempPath(), "GuidedMethod_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
                handler(this, new IORecordSessionEventArgs(null, 0, path));
            }
            _saveInitiated = false;
        }
    }
}
