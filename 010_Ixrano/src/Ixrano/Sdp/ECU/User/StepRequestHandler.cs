/*
 * Queues specific services on one native step request handler, runs them in one of four modes and
 * reports back which requests ran. The native handler keeps the integer of a GCHandle to this
 * object and calls the internal RequestPerformed, which passes the request names, with pointers to
 * all the handler's requests, to the current Listener. Dispose releases both the native handler
 * and the GCHandle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// Runs specific services of one server through a native step request handler, which calls
    /// back RequestPerformed with the names of the performed requests.
    /// </summary>
    public class StepRequestHandler : IStepRequestHandler
    {
        private unsafe Native.StepRequestHandler* _handler;
        /// <summary>
        /// Keeps this object alive for the native callbacks; it is allocated in the constructor and
        /// freed only by the first Dispose.
        /// </summary>
        private GCHandle _self;

        private unsafe StepRequestHandler(ecu.IServer* server)
        {
            _self = GCHandle.Alloc(this);
            _handler = Module1.NewNativeStepRequestHandler(server, GCHandle.ToIntPtr(_self).ToInt32());
        }

        /// <summary>
        /// The constructor is private, so this is the only way to create a handler.
        /// </summary>
        public static unsafe IStepRequestHandler Marshal(ecu.IServer* server)
        {
            return new StepRequestHandler(server);
        }

        public IStepRequestListener Listener { get; set; }

        public unsafe void SetTimeBetweenRequests(int milliSec)
        {
            Module1.SetStepMilliSec(Module1.GetStepHandler(_handler), milliSec);
        }

        public void InvokeRecurring(List<ISpecificService> Requests, IStepRequestListener listener)
        {
            Invoke(Requests, listener, 0);
        }

        public void InvokeOnce(List<ISpecificService> Requests, IStepRequestListener listener)
        {
            Invoke(Requests, listener, 1);
        }

        /// <summary>
        /// Takes no listener: Invoke reassigns Listener to its current value, so reports go to
        /// whichever listener was set last.
        /// </summary>
        public unsafe void InvokeOnceSync(List<ISpecificService> Requests)
        {
            Invoke(Requests, Listener, 2);
        }

        public void RunBatch(List<ISpecificService> requests, IStepRequestListener listener)
        {
            Invoke(requests, listener, 3);
        }

        /// <summary>
        /// Hands the names on to the listener with the native exceptions of the requests.
        /// </summary>
        public void RequestPerformed(List<string> requests)
        {
            // With no listener set, the report is dropped and GetIRequests is not called.
            if (Listener != null)
            {
                Listener.RequestPerformed(requests, GetIRequests());
            }
        }

        internal unsafe void RequestPerformed(std.BagBase* requests, std.hc* exceptions)
        {
            RequestPerformed(new List<string>(Module1.GetRequestNames(requests)));
        }

        public unsafe void StopRunningRequests()
        {
            Module1.StopStepRequests(_handler);
        }

        public unsafe IntPtr GetIRequest(string request)
        {
            return Module1.GetStepRequest(_handler, request);
        }

        public unsafe List<IntPtr> GetIRequests()
        {
            return new List<IntPtr>(Module1.GetStepRequestPointers(_handler));
        }

        private unsafe void Invoke(List<ISpecificService> requests, IStepRequestListener listener, int mode)
        {
            // Set before any request is queued, so a callback that arrives during
            // InvokeStepRequests already reaches the new listener.
            Listener = listener;
            foreach (ISpecificService request in requests)
            {
                Module1.AddStepRequest(Module1.GetStepHandler(_handler), (ecu.ISpecificService*)request.NativePtr.ToPointer());
            }
            Module1.InvokeStepRequests(_handler, mode);
        }

        public unsafe void Dispose()
        {
            // After the first call _handler is null, so a second Dispose neither deletes the
            // native handler again nor frees the GCHandle twice.
            if (_handler != null)
            {
                Module1.DeleteNativeStepRequestHandler(_handler);
                _handler = null;
                _self.Free();
            }
        }
    }
}
