using System;

namespace Ixrano.Sdp.NavigationFramework
{
    /// <summary>
    /// Implements INavigation interface.
    /// </summary>
    public class Navigation : INavigation
    {

        /// <summary>
        /// The native pointer is stored as an IntPtr. This wrapper never releases it, so the native
        /// object must stay alive as long as this wrapper is in use.
        /// </summary>
        public unsafe Navigation(
            String name,
            String serviceName,
            String id,
            nfw.INavigation* navigation)
            : base()
        {
            NamePresentation = name;
            ServiceName = serviceName;
            ID = id;


            // A null pointer is not rejected. It becomes IntPtr.Zero.
            IntPtr ptr = new IntPtr(navigation);
            NativePtr = ptr;
        }

        /// <summary>
        /// Method to marshal from native to managed. The native navigation framework is not
        /// present, so name, service and id stay empty until set; the navigator handed on reaches
        /// the screens registered for the services.
        /// </summary>
        public static unsafe INavigation Marshal(nfw.INavigation* navigation)
        {
            return new Navigation(null, null, null, navigation) { Navigator = new Navigator(null) };
        }

        /// <summary>
        /// Creates a empty object.
        /// </summary>
        public Navigation()
        {
        }

        #region INavigation Members

        private String name;
        /// <summary>
        /// name of interface, for example ITTS, IDialog
        /// </summary>
        public virtual String NamePresentation
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private String serviceName;
        /// <summary>
        /// Name of service whitch created the interface.
        /// </summary>
        public virtual String ServiceName
        {
            get
            {
                return serviceName;
            }
            set
            {
                serviceName = value;
            }
        }

        /// <summary>
        /// The setter does not enforce uniqueness. Keeping IDs unique is up to whoever assigns
        /// them.
        /// </summary>
        private String id;
        /// <summary>
        /// ID of the interface, this field is unique.
        /// Example 1, i133455_3
        /// Example 2, 0x3344ad6
        /// </summary>
        public virtual String ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        #endregion

        #region INavigation Members

        /// <summary>
        /// The value is stored as given, and the setter does not copy it.
        /// </summary>
        private Object tag;
        /// <summary>
        /// User specified data, it is never touched by wrapper.
        /// </summary>
        public virtual Object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        #endregion

        #region INavigation Members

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

        #region INavigation Members


        /// <summary>
        /// Neither constructor sets the parent; Marshal hands one on, others assign it.
        /// </summary>
        private INavigator navogator;
        /// <summary>
        /// Parent object, created the INavigation of interest.
        /// </summary>
        public virtual INavigator Navigator
        {
            get
            {
                return navogator;
            }
            set
            {
                navogator = value;
            }
        }

        #endregion
    }
}
