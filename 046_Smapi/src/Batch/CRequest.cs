using System;

using Smapi.Utils;
using Smapi.Errors;

namespace Smapi.Batch
{
    /// <summary>
    /// This override only forwards the flag. The release work happens in NativeRequestBase.
    /// </summary>
    internal partial class CRequest : NativeRequest, ICRequest
    {
        #region Methods

        //=================================================================================================

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// The class that implements IDisposable should override this method.
        /// </summary>
        protected override void Dispose(bool explicitDisposing)
        {
            // The same flag is passed down the chain through NativeRequest to NativeRequestBase.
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
