using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ixrano.Sdp.MVVMFramework;
using msclr.interop;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// The IcsSops class abstracts native sops objects
    /// </summary>
    public partial class IcsSops : ScommInterfaceProxy
    {
        /// <summary>
        /// List of reconfigurations (for instance :bypass-resync)
        /// </summary>
        private IDictionary<string, IcsReconfig> _reconfigs;

        /// <summary>
        /// The info tags used within the sops
        /// </summary>
        private IDictionary<string, string> _info;

        #region constructor

        /// <summary>
        /// Create a new IcsSops object that represents a native ISops object.
        /// </summary>
        /// <param name="isops"></param>
        public unsafe IcsSops(sops.ISops* isops) : base(isops) { }

        #endregion

        #region destructor
        private void releaseUnmanaged()
        {
        }

        #endregion

        #region not inherited callbacks
        #endregion

        #region properties
        /// <summary>
        /// Returns a static marshalling from a C++ handle to a C# object
        /// </summary>
        /// <param name="from">The native handle</param>
        /// <returns>This classes representation</returns>
        public static unsafe IcsSops Marshal(IntPtr from)
        {
            return new IcsSops((sops.ISops*)from.ToPointer());
        }
        /// <summary>
        /// Used to update an existing xpc or prognosis in the sops via the Sops native interface.
        /// </summary>
        /// <param name="name">name of the xpc/prognotis</param>
        /// <param name="value">value of the xpc/prognosis</param>
        /// <param name="updated">true if no need to attempt to access the truck to refresh the value automatically</param>
        /// <returns>0 if successful, else error code related to Error class</returns>
        public Int32 UpdateXpc(String name, String value, Boolean updated)
        {
            IcsXpc xpc;

            // Check if it can be found
            if (GetXpc(name, out xpc) == 0)
            {
                // Remove it first
                RemoveXpc(name);
            }

            return AddXpc(name, value, updated);
        }
        #endregion


        #region operations

        #endregion
        protected override void Dispose(bool disposing)
        {
            if ( disposing ) {
                try
                {
                    // cleanup resolves to the base class's private method only if it is
                    // accessible; the managed teardown runs before base.Dispose clears the native
                    // pointer.
                    this.cleanup();
                }
                finally
                {
                    base.Dispose( true );
                }
            } else {
                try
                {
                    // On the finalizer path only unmanaged work is allowed; releaseUnmanaged does
                    // nothing at present, so only the base class clears the pointer.
                    this.releaseUnmanaged();
                }
                finally
                {
                    base.Dispose( false );
                }
            }
        }
    }
}
