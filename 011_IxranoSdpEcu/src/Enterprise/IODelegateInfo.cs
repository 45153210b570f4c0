using System;
using System.Runtime.Remoting.Messaging;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// Wrapper class to simplify access to data from an call of BeginInvoke on an IOAsyncMethodCaller
    /// </summary>
    internal class IODelegateInfo
    {
        public IOAsyncMethodCaller IOAsyncMethodCaller { get; set; }
        public AsyncResult AsyncResult { get; set; }

        /// <summary>
        /// Returns true iff the call of BeginInvoke with this class's info is completed and the client as finished working 
        /// </summary>
        public bool IsClientReady
        {
            // A wrapper with no async result counts as ready; otherwise both completion and a call
            // to EndInvoke are required before another call is started.
            get { return AsyncResult == null || (AsyncResult.IsCompleted && AsyncResult.EndInvokeCalled); }
        }

        /// <summary>
        /// Calls the delegate's BeginInvoke
        /// </summary>
        /// <param name="io"></param>
        /// <param name="ac"></param>
        /// <param name="obj"></param>
        public AsyncResult BeginInvoke(IIO io, AsyncCallback ac, object obj)
        {
            // The cast assumes the delegate returns a System.Runtime.Remoting AsyncResult, which
            // is what delegate BeginInvoke produces.
            AsyncResult = (AsyncResult)IOAsyncMethodCaller.BeginInvoke(io, ac, obj);
            return AsyncResult;
        }

        public IODelegateInfo(IOAsyncMethodCaller amc, IAsyncResult ar)
        {
            IOAsyncMethodCaller = amc;
            // The as-cast leaves AsyncResult null for any other IAsyncResult, which IsClientReady
            // then reports as ready.
            AsyncResult = ar as AsyncResult;
        }
    }
}
