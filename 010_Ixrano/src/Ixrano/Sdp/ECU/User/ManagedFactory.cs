/*
 * Turns raw native pointers into managed ECU wrappers and builds reader, activator and listener
 * objects. Marshal picks the wrapper by exact type match on the requested interface, reinterprets
 * the IntPtr as the matching native pointer type and hands it to that wrapper's static Marshal.
 * The Create methods return a new object on every call.
 */
using System;

// Provides the factory the ways of creation.
namespace Ixrano.Sdp.ECU.User
{
    #region public interface	
    public class ManagedFactory : IECUFactory
    {
        /// <summary>
        /// Only the five listed interfaces are matched, by exact type equality, so asking for a
        /// derived or base type falls through to the final Exception. The cast through object lets
        /// the concrete wrapper be returned as the generic type.
        /// </summary>
        public virtual unsafe ToType Marshal<ToType>(IntPtr from)
        {
            Type t = typeof(ToType);

            if (typeof(IDTC) == t)
            {
                try
                {
                    return (ToType)(object)DTC.Marshal((ecu.IDtc*) from.ToPointer());
                }
                catch (AccessViolationException)
                {
                    throw new AccessViolationException("ECUFactory failed to convert void pointer to ecu::IDTC pointer");
                }
            }
            if (typeof(IServer) == t)
            {
                try
                {
                    return (ToType)(object)Server.Marshal((ecu.IServer*) from.ToPointer());
                }
                catch (AccessViolationException)
                {
                    throw new AccessViolationException("ECUFactory failed to convert void pointer to ecu::IServer pointer");
                }
            }
            if (typeof(ISpecificService) == t)
            {
                try
                {
                    return (ToType)(object)SpecificService.Marshal((ecu.ISpecificService*) from.ToPointer());
                }
                catch (AccessViolationException)
                {
                    throw new AccessViolationException("ECUFactory failed to convert void pointer to ecu::ISpecificService pointer");
                }
            }
            if (typeof(IIOService) == t)
            {
                try
                {
                    return (ToType)(object)IOService.Marshal((ecu.IIOService*) from.ToPointer());
                }
                catch (AccessViolationException)
                {
                    throw new AccessViolationException("ECUFactory failed to convert void pointer to ecu::IIOService pointer");
                }
            }
            // A step request handler is built from a native ecu::IServer pointer, so the error
            // message names IServer.
            if (typeof(IStepRequestHandler) == t)
            {
                try
                {
                    return (ToType)(object)StepRequestHandler.Marshal((ecu.IServer*) from.ToPointer());
                }
                catch (AccessViolationException)
                {
                    throw new AccessViolationException("ECUFactory failed to convert void pointer to ecu::IServer pointer");
                }
            }
            
            throw new Exception("ECUFactory can't create type: " + t.ToString());
        }

        /// <summary>
        /// Each reader is a new instance tied to the given server.
        /// </summary>
        public virtual IIOReader CreateIOReader(IServer server)
        {
            return new IOReader(server);
        }
        
        public virtual IIOReaderActivator CreateIOReaderActivator(IServer server)
        {
            return new IOReaderActivator(server);
        }

        public virtual ISpecificServiceReaderActivator CreateSpecificServiceReaderActivator(IServer server)
        {
            return new SpecificServiceReaderActivator(server);
        }

        public virtual IIOActivationConditionListener CreateIOActivatonConditionListener()
        {
            return new IOActivationConditionListener();
        }
    }
    #endregion
}
