using System;
using SdpNavigationFw;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// Implementation of the INavigator interface.
    /// </summary>
    public class Navigator : INavigator
    {
        /// <summary>
        /// Constructor with native pointer to nfw::INavigator.
        /// </summary>
        public unsafe Navigator(nfw.INavigator* navigator)
            : base()
        {
            // A null navigator pointer is wrapped as IntPtr.Zero without any check.
            IntPtr ptr = new IntPtr(navigator);
            NativePtr = ptr;
        }

        /// <summary>
        /// Method to marshal from native to managed.
        /// </summary>
        /// <returns>A Navigator wrapper object.</returns>
        public static unsafe INavigator Marshal(nfw.INavigator* navigator)
        {
            // Each call creates a new wrapper, so marshalling the same pointer twice yields two
            // distinct objects. Compare NativePtr values, not references, to see if they wrap the
            // same native navigator.
            return new Navigator(navigator);
        }

        #region INavigator Members

        private IntPtr nativePtr;
        /// <summary>
        /// Pointer to the native object.
        /// </summary>
        public virtual IntPtr NativePtr
        {
            get
            {
                return nativePtr;
            }
            set
            {
                nativePtr = value;
            }
        }

        #endregion
    }
}
