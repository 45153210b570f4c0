using System;
using System.Collections.Generic;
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

        /// <summary>
        /// The screens of the services, shared by every navigator wrapper.
        /// </summary>
        private static readonly Dictionary<String, INavigationFind> services = new Dictionary<String, INavigationFind>();

        /// <summary>
        /// Makes a service's screen a navigation target, e.g. "circuit".
        /// </summary>
        public static void RegisterService(String serviceName, INavigationFind screen)
        {
            lock (services)
            {
                services[serviceName] = screen;
            }
        }

        #region INavigator Members

        public virtual bool HasService(String serviceName)
        {
            lock (services)
            {
                return services.ContainsKey(serviceName);
            }
        }

        /// <summary>
        /// Selects the navigation's item in its service's screen and records it for going back;
        /// false when no screen serves it.
        /// </summary>
        public virtual bool NavigateTo(INavigation navigation)
        {
            INavigationFind screen;
            lock (services)
            {
                if (navigation.ServiceName == null || !services.TryGetValue(navigation.ServiceName, out screen))
                {
                    return false;
                }
            }
            NavigationUtility.AddNavigationHistory(navigation);
            screen.SelectControlItem(navigation.NamePresentation, navigation.ID);
            return true;
        }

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
