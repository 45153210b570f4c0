using System;

namespace Smapi
{
    /// <summary>
    /// Adds ICBaseInterface on top of NativeResponsesBase. The Dispose override only passes the
    /// flag on, so release behaviour comes entirely from the base class.
    /// </summary>
    internal class NativeResponses : NativeResponsesBase, ICBaseInterface
    {
        public virtual string ClassType() { return GetType().Name; }
        #region Methods

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// </summary>
        protected override void Dispose(bool explicitDisposing)
        {
            // The flag is passed unchanged to NativeResponsesBase, which does the tracing and the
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
        public unsafe NativeResponses(ICS_Responses* nativeInterface)
            : base(nativeInterface)
        {
        }
        //=================================================================================================
        #endregion
    }
}
