/*
 * Stores a property list and an emptiness flag, both set and read by callers through plain
 * accessors, and follows the standard dispose pattern. Disposing calls ReleaseResources once
 * through the protected overload.
 */
namespace Ixrano.Sdp.GuidedMethod.User
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.Measurement;
    using Ixrano.Sdp.LogHandler;
    using Ixrano.Sdp.UserFramework.User;
    using GuidedMethods.Entities;
        
    /// <summary>
    /// Class that extracts the SOPS properties to handle
    /// </summary>
    public class SopsPropertiesHandler : Notifiable, IDisposable
    {
        /// <summary>
        /// Starts false; nothing inside the class changes it, so only the IsEmpty setter does.
        /// </summary>
        private bool _IsEmpty = false;

        static unsafe ServerContentCollection* _serverContentCollection;
        private List<IProperty> _propertyList;
        private GuidedMethodModelWrapper _model;
        
        private unsafe void ReleaseResources()
        {
        }   
        
        /// <summary>
        /// Returns the exact list instance that was assigned, so callers share and can mutate it;
        /// it is null until the setter runs.
        /// </summary>
        public List<IProperty> Properties
        {
            get 
            {
                return _propertyList; 
            }
            set
            {
                _propertyList = value;
            }
        }

        public bool IsEmpty
        {
            // MarshalAs U1 marshals the bool as a single byte when it crosses into native code.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _IsEmpty;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _IsEmpty = value;
            }
        }

        /// <summary>
        /// Dispose function needed to have correct behaviour.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only a true argument releases resources; false does nothing here.
            if (disposing)
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Dispose call
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this object, since cleanup has already run.
            GC.SuppressFinalize(this);
        }
    }

}
