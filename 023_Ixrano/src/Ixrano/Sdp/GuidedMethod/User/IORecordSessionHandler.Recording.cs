using System;
using System.Collections.Generic;
using System.IO;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public unsafe partial class IORecordSessionHandler
    {
        /// <summary>
        /// Takes the record manager of the model's current step's record session with the IOs it
        /// records, listens to its samples and starts recording. Without a record session the
        /// handler stays empty and has no record manager.
        /// </summary>
        public IORecordSessionHandler(GuidedMethodModelWrapper model)
        {
            _model = model;
            _ioServices = new List<ECU.IIOService>();
            isEmpty = true;
            _functor = new Functor();
            _functor.Called += FunctorCalled;
            GuidedMethods.Entities.RecordSession* session = model.CurrentStep != null ? Module1.GetRecordSession(model.CurrentStep) : null;
            if (session == null)
            {
                return;
            }
            _ioRecordMgr = Module1.RecordSession_GetRecordMgr(session);
            std.RecordList* records = Module1.IORecordMgr_GetRecords(_ioRecordMgr);
            for (uint i = 0; i < Module1.GetRecordListCount(records); i++)
            {
                ecu.IIOService* service = Module1.GetRecordService(*Module1.GetRecordListItem(records, i));
                _ioServices.Add(Module1.ResolveIOService2(&service));
            }
            isEmpty = _ioServices.Count == 0;
            _listener = Module1.ConstructIORecordListener(Module1.@new(8u), _ioRecordMgr, _functor.NativePtr);
            Module1.AllocateSessionHandle((global::he*)((byte*)_listener + 4), this);
            StartRecording();
        }

        /// <summary>
        /// Stops a running recording and releases the listener of the record manager.
        /// </summary>
        private void Uninitialize()
        {
            _functor.Called -= FunctorCalled;
            StopRecording();
            if (_listener != null)
            {
                Module1.ReleaseListenerAndFree(_listener, 1u);
                _listener = null;
            }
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
