using System;                   // exception types and logging
using System.Diagnostics;       // logging
using System.Runtime.InteropServices;
using Smapi.Errors;             // error objects and exception types


namespace Smapi
{
    /// <summary>
    /// Baseclass for command access COM classes (user and inner) that wraps
    /// COM ojects.
    /// </summary>
    ///
    internal class NativeInterfaceBase2 : NativeHandle, ICBaseInterface
    {
        public virtual string ClassType() { return GetType().Name; }
        #region IDisposable Methods
        /// <summary>
        /// Release external resources.
        /// </summary>
        ///
        private void MyDispose()
        {
            // void
        }

        /// <summary>
        /// Release external resources.
        /// </summary>
        ///
        private void MyFinalize()
        {
            // void
        }
        #endregion // IDisposable Methods


        #region protected methods
        /// <summary>
        /// Cleanup/finalize method
        /// </summary>
        /// <param name="disposing">
        /// 'true'  To release managed resources first and then all disposable (MyResource)
        ///          object methods
        /// 'false' If called from finalize, this will release only unmanaged (native) 
        ///          resources. The object wont be aware if its contained object is disposed or not
        ///                                                                  
        /// </param>
        /// <note>
        /// Called from 'Dispose()' and object 'Finalizer'.
        /// Possible to use to update global state to indicate objects are 
        /// disposed and empty data members that hold COM pointers.
        /// </note>
        ///                                                                  
        protected override void Dispose( [MarshalAs(UnmanagedType.U1)]bool disposing )
        {
            // Each step is wrapped in try/finally so that the base class still releases the native
            // interface even if this level's cleanup throws.
            if ( disposing == true )
            {
                try
                {
                    MyDispose();
                }
                finally
                {
                    // The flag is passed on unchanged, so the base runs its dispose path and never
                    // its finalize path here, and the other way round below.
                    base.Dispose( true );
                }
            }
            else
            {
                try
                {
                    MyFinalize();
                }
                finally
                {
                    // Must stay in finally. Otherwise a throwing MyFinalize would leave the native
                    // interface unreleased on the finalizer thread.
                    base.Dispose( false );
                }
            }
        }
        #endregion // protected methods


        #region Constructor and Destructor methods.
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nativeInterface">
        /// Pointer to object in native interface.
        /// </param>
        ///
        public unsafe NativeInterfaceBase2( 
            ICS_NetworkVCI* nativeInterface )
            : base( nativeInterface )
        {
            // void
        }
        #endregion // Constructor and Destructor methods.
    } // class NativeInterfaceBase2
} // namespace Smapi
