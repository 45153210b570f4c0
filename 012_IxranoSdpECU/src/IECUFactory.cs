using System;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// A Facade factory interface for creating ECU Facade objects.
    /// </summary>
    public interface IECUFactory
    {
        /// <summary>
        /// Converting unmanaged ptr to Facade object of type param 
        /// ToType.
        /// Note: If the pointer is NOT of the correct type then the behaviour is undefined.
        /// </summary>
        /// <typeparam name="ToType"></typeparam>
        /// <param name="from">The unmanaged ptr.</param>
        ToType Marshal<ToType>(IntPtr from);

        /// <summary>
        /// Creates the IO reader.
        /// </summary>
        /// <param name="server">The server.</param>
        IIOReader CreateIOReader(IServer server);

        /// <summary>
        /// Creates an IO activator (in-pin) object.
        /// </summary>
        /// <param name="server">The server.</param>
        IIOReaderActivator CreateIOReaderActivator(IServer server);

        /// <summary>
        /// Creates a specific service reader activator.
        /// </summary>
        /// <param name="server">The server.</param>
        ISpecificServiceReaderActivator CreateSpecificServiceReaderActivator(IServer server);

        /// <summary>
        /// Creates an IO activation condition listener.
        /// </summary>
        IIOActivationConditionListener CreateIOActivatonConditionListener();
    }
}
