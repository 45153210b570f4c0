/*
 * Dialog model that starts and stops I/O reading through a held IOReaderActivator and exposes the
 * server, from which it can build fresh activators.
 */
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.ECU.User
{
    public class AcivateIODialogWrapper : ModelWrapper
    {
        public void StartReading()
        {
            _ioReader.StartReading();
        }

        public void StopReading()
        {
            _ioReader.StopReading();
        }

        /// <summary>
        /// Each call returns a new activator bound to the current server.
        /// </summary>
        public IOReaderActivator CreateIOReaderActivator()
        {
            return new IOReaderActivator(_server);
        }

        public IServer Server
        {
            get { return _server; }
        }
        #region Private
        private IServer _server;
        private IOReaderActivator _ioReader;
        #endregion
    }
}
