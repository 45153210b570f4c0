/*
 * Client entry points for IO by name. BeginReadIO and EndReadIO add and remove an asynchronous
 * read caller, ReadIO and GetIO return one IO, and the update and reset calls change values.
 */
using System.Collections.ObjectModel;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IIOHandling
    {
        ObservableCollection<IIO> Ios { get; }

        void BeginReadIO(string ioName, IOAsyncMethodCaller asyncMethodCaller);

        IIO ReadIO(string ioName);

        void EndReadIO(string ioName, IOAsyncMethodCaller asyncMethodCaller);

        void UpdateIO(string ioName, string value);

        void ResetIO(string ioName);

        void ResetAllIO();

        bool ExistIo(string ioName, IoFunctions function);

        IIO GetIO(string ioName);
    }
}
namespace Ixrano.Sdp.Ecu.Facade
{

    /// <summary>
    /// Callback shape for one IO; its EndInvoke completes IOWorker's asynchronous client calls.
    /// </summary>
    public delegate void IOAsyncMethodCaller(IIO io);
}
namespace Ixrano.Sdp.Ecu.Facade
{

    /// <summary>
    /// Same callback shape, taking a collection of IOs.
    /// </summary>
    public delegate void IOFreqAsyncMethodCaller(System.Collections.Generic.ICollection<IIO> ios);
}
