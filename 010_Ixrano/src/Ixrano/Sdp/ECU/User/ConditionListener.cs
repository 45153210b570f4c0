/*
 * Bridges a native condition listener to a managed event. The constructor takes a GCHandle that
 * keeps this object alive and passes the handle's number to the native listener it creates.
 * Dispose deletes the native listener and frees the handle.
 */
using System;
using System.Runtime.InteropServices;
using ScConditionFramework;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Listens to a native condition; the native listener calls ConditionChanged with the new
    /// state, and the change is raised as ConditionStateChanged.
    /// </summary>
    public class ConditionListener : IDisposable
    {
        private unsafe Native.ConditionListener* _listener;
        private GCHandle _self;

        public event EventHandler<ConditionStateChangedEventArgs> ConditionStateChanged;

        internal unsafe ConditionListener(ICondition* condition, ISubscriptionHandler* subscriptionHandler)
        {
            _self = GCHandle.Alloc(this);
            _listener = Module1.NewConditionListener(condition, subscriptionHandler, GCHandle.ToIntPtr(_self).ToInt32());
        }

        internal unsafe void ConditionChanged(bool changedState, eh.IBaseException* e)
        {
            if (ConditionStateChanged != null)
            {
                // A native error reaches handlers as an exception carrying only its text; without
                // one the exception is null.
                ConditionStateChanged(this, new ConditionStateChangedEventArgs(changedState,
                    e == null ? null : new Exception(Module1.GetExceptionText(e))));
            }
        }

        public unsafe void Dispose()
        {
            // The pointer is cleared after deleting, so a second Dispose does nothing and the
            // handle is not freed twice.
            if (_listener != null)
            {
                Module1.DeleteConditionListener(_listener);
                _listener = null;
                _self.Free();
            }
        }
    }
}
