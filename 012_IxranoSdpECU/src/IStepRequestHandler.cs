/*
 * Declares a disposable handler that runs lists of specific services once, once synchronously,
 * recurringly or as a batch. It reports performed requests to a listener and can stop running
 * requests.
 */
using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.ECU
{
    public interface IStepRequestListener
    {
        /// <summary>
        /// The listener receives request names as strings and exceptions as native pointers, not as
        /// managed exception objects.
        /// </summary>
        void RequestPerformed(List<String> requests, List<IntPtr> exceptions);
    }
    
    public interface IStepRequestHandler : IDisposable
    {
        void SetTimeBetweenRequests(int milliSec);

        void InvokeRecurring(List<ISpecificService> Requests, IStepRequestListener listener);

        void InvokeOnce(List<ISpecificService> Requests, IStepRequestListener listener);

        void InvokeOnceSync(List<ISpecificService> Requests);

        void RunBatch(List<ISpecificService> requests, IStepRequestListener listener);

        void RequestPerformed(List<String> requests);

        void StopRunningRequests();
        
        IntPtr GetIRequest(String request);
        List<IntPtr> GetIRequests();
        IStepRequestListener Listener { get; set;}
    }
}
