using System;
using System.Collections.Generic;
using UF = Ixrano.Sdp.UserFramework;

namespace Ixrano.Sdp.ECU.User
{
    public partial class SpecificServiceReaderActivator
    {
        public unsafe SpecificServiceReaderActivator(IServer server)
        {
            _specificServices = new List<ISpecificService>();
            _readRequestHandler = new UF.Util.NativeHandleWrapper();
            _activateRequestHandler = new UF.Util.NativeHandleWrapper();
            _managedServer = server;
            _server = (ecu.ent.Server*)server.NativePtr.ToPointer();
        }

        /// <summary>
        /// Adds the specific service the server has under this name and type; its value is taken
        /// from this place of the request result.
        /// </summary>
        public virtual unsafe void Add(string name, string type, int indexInResult)
        {
            _specificServiceResultIndex[name] = indexInResult;
            Add(SpecificService.Marshal(Module1.FindSpecificService(_server, name, type)));
        }

        /// <summary>
        /// Starts the periodic reading of the added services through a native step request handler
        /// that reports to this listener.
        /// </summary>
        public virtual unsafe void StartReading()
        {
            if (_isReading || _specificServices.Count == 0)
            {
                return;
            }
            if (_readRequestHandler.Get() == null)
            {
                _readRequestHandler.Reset(Module1.NewStepRequestHandler(_server, (void*)NativePtr));
            }
            foreach (ISpecificService service in _specificServices)
            {
                Module1.AddStepRequest(_readRequestHandler.Get(), (ecu.ISpecificService*)service.NativePtr.ToPointer());
            }
            Module1.RequestStartPeriodicReading(_readRequestHandler.Get());
            _isReading = true;
        }

        /// <summary>
        /// Runs the service once with its input value.
        /// </summary>
        public virtual unsafe void Activate(ISpecificService service)
        {
            if (_activateRequestHandler.Get() == null)
            {
                _activateRequestHandler.Reset(Module1.NewStepRequestHandler(_server, (void*)NativePtr));
            }
            Module1.AddStepRequest(_activateRequestHandler.Get(), (ecu.ISpecificService*)service.NativePtr.ToPointer());
            Module1.RequestOnce(_activateRequestHandler.Get(), service.InputValue);
        }

        /// <summary>
        /// Takes the values of the performed requests from the read handler's results.
        /// </summary>
        internal override unsafe void RequestPerformed(std.BagBase* requests, std.hc* exceptions)
        {
            foreach (KeyValuePair<string, int> entry in _specificServiceResultIndex)
            {
                ISpecificService service = FindService(entry.Key);
                if (service != null)
                {
                    service.Value = Module1.GetStepRequestResult(_readRequestHandler.Get(), entry.Key, entry.Value);
                }
            }
        }

        private unsafe void fe_destroy(UF.Util.NativeHandleWrapper handler)
        {
            Module1.DisposeStepHandler(handler.Get());
        }

        private unsafe void fe_requestStopPeriodicReading(UF.Util.NativeHandleWrapper handler)
        {
            Module1.RequestStopPeriodicReading(handler.Get());
        }
    }
}
