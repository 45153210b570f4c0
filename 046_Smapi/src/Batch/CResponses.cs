using System;

namespace Smapi.Batch
{
    /// <summary>
    /// This override only forwards the flag. The release work happens in NativeResponsesBase.
    /// </summary>
    internal partial class CResponses : NativeResponses, ICResponses
    {
        #region Methods

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// </summary>
        protected override void Dispose(bool explicitDisposing)
        {
            // The same flag is passed down the chain through NativeResponses to
            // NativeResponsesBase.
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
        #endregion
    }
}
