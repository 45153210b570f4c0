using System;

namespace Smapi
{
    /// <summary>
    /// Adds ICBaseInterface on top of NativeRequestBase. The Dispose override only passes the flag
    /// on, so release behaviour comes entirely from the base class.
    /// </summary>
    internal class NativeRequest : NativeRequestBase, ICBaseInterface
    {
        public virtual string ClassType() { return GetType().Name; }
        #region Methods

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// </summary>
        protected override void Dispose(bool explicitDisposing)
        {
            // The flag is passed unchanged to NativeRequestBase, which does the tracing and the
            // Release call.
            if (explicitDisposing)
            {
                // Call the base class Dispose function with the explicitDisposing argument set to 'true'.
                base.Dispose(true);
            }
            else
            {
                // Call the base class Dispose function with the explicitDisposing argument set to 'false'.
                base.Dispose(false);
            }
        }
        //=================================================================================================

        /// <summary>
        /// Constructor
        /// </summary>
        public unsafe NativeRequest(ICS_Request* nativeInterface)
            : base(nativeInterface)
        {
        }
        //=================================================================================================
        #endregion
    }
}
