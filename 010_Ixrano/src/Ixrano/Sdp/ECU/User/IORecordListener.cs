/*
 * Bridges a native IO record to the Updated event. The constructor registers a native listener
 * that carries a GCHandle to this object. Dispose deletes that listener and frees the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Listens to a native IO record; the native listener calls Update when the record changes.
    /// </summary>
    public class IORecordListener : IDisposable
    {
        private unsafe Native.IORecordListener* _listener;
        private GCHandle _self;

        public event EventHandler<IORecordListenerEventArgs> Updated;

        internal unsafe IORecordListener(void* record)
        {
            // The handle keeps this object alive and reachable from native code until Dispose
            // frees it. Its pointer is passed on as a 32-bit integer.
            _self = GCHandle.Alloc(this);
            _listener = Module1.NewIORecordListener(record, GCHandle.ToIntPtr(_self).ToInt32());
        }

        public void Update(ValueType value)
        {
            if (Updated != null)
            {
                Updated(this, new IORecordListenerEventArgs(value));
            }
        }

        public unsafe void Dispose()
        {
            // Dispose sets the pointer to null, so a second Dispose neither deletes the native
            // listener again nor frees the handle twice.
            if (_listener != null)
            {
                Module1.DeleteIORecordListener(_listener);
                _listener = null;
                _self.Free();
            }
        }
    }
}
