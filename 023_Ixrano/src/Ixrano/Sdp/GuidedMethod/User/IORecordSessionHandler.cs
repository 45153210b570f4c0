using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Entities;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// This class handles the recording of IO and also the saving of recorded IO to graphic image file.
    /// </summary>
    public unsafe partial class IORecordSessionHandler : IDisposable
    {
        public event EventHandler<IORecordSessionEventArgs> RecordUpdated;
        public event EventHandler<IORecordSessionEventArgs> SaveDiagram;
        private GuidedMethodModelWrapper _model;

        // this bool is used by StopRecording() and FunctorCalled() to ensure that
        // the attempted cancel is ok. We must also deal with the possibility that a
        // timing problem might have the sampling stop by itself between these.
        private bool isRecording = false;
        private bool isEnginesProduct = false;
        private bool isEmpty = false;

        // The native type that manages a set of pins to sample
        private IORecordMgr* _ioRecordMgr = null;
        // The native listener connected to _ioRecordMgr
        private IORecordListener* _listener = null;
        // Reference to the actual set of pins
        private List<ECU.IIOService> _ioServices = null;
        // The functor that gets called when _ioRecordMgr decides to stop
        readonly Functor _functor;
        private bool _saveInitiated = false;

        /// <summary>
        /// Start RecordSession
        /// </summary>
        public void StartRecording()
        {
            // only start recording if the record manager has been created
            if (null == _ioRecordMgr)
                return;

            // The flag keeps doRec from being called again on a session that is already running.
            // StopRecording and FunctorCalled clear it.
            if (!IsRecording)
            {
                Module1.doRec(_ioRecordMgr);
                IsRecording = true;
            }
        }

        /// <summary>
        /// Stop RecordSession
        /// </summary>
        public void StopRecording()
        {
            // only stop recording if the record manager has been created and is running
            if (null == _ioRecordMgr)
                return;

            if (IsRecording)
            {
                Module1.stopRec(_ioRecordMgr);
                IsRecording = false;
            }
        }

        public GuidedMethodModelWrapper Model
        {
            set
            {
                _model = value;
            }
            get { return _model; }
        }

        public bool IsRecording
        {
            get { return isRecording; }
            set { isRecording = value; }
        }

        public bool IsEnginesProduct
        {
            get { return isEnginesProduct; }
            set { isEnginesProduct = value; }
        }

        public ICollection<ECU.IIOService> IOServices
        {
            get { return _ioServices; }
        }

        public bool IsEmpty
        {
            get { return isEmpty; }
            set { isEmpty = value; }
        }

        // function calls the save to file function
        private void FunctorCalled(System.Object sender, EventArgs e)
        {
            // If the record manager is not empty, stop the recording and then save the diagram.
            if (!Module1.IsRecordMgrEmpty(_ioRecordMgr))
            {
                // The flag check keeps stopRec from being called for a session that StopRecording
                // has already ended. Stopping comes before SaveToFile, so saving always runs with
                // IsRecording false.
                if ((null != _ioRecordMgr) && IsRecording)
                {
                    Module1.stopRec(_ioRecordMgr);
                    IsRecording = false;
                }

                // Saving is reached only when the record manager reports recorded content, so an
                // empty recording produces no diagram.
                SaveToFile();
            }
            else if ((null != _ioRecordMgr) && IsRecording)
            {
                Module1.stopRec(_ioRecordMgr);
                IsRecording = false;
            }
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The functor is disposed in finally so it is released even if Uninitialize
                // throws. The finalizer path leaves the managed functor alone.
                try
                {
                    Uninitialize();
                }
                finally
                {
                    ((IDisposable)_functor).Dispose();
                }
            }
            else
            {
                Uninitialize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
