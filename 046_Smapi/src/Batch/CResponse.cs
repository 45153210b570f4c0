using System;

using Smapi.Utils;
using Smapi.Errors;

namespace Smapi.Batch
{
    /// <summary>
    /// This override only forwards the flag. The release work happens in NativeResponseBase.
    /// </summary>
    internal partial class CResponse : NativeResponse, ICResponse
    {
        #region Methods

        //=================================================================================================

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// </summary>
        protected override void Dispose(bool explicitDisposing)
        {
            // The same flag is passed down the chain through NativeResponse to NativeResponseBase.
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
