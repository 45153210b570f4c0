using System;

using Smapi.Utils;
using Smapi.Errors;

namespace Smapi.Batch
{
    internal partial class CBatch : NativeBatch, ICBatch
    {
        #region Methods

        //=================================================================================================

        /// <remarks>
        /// Exceptions:
        /// <see cref="HResultException">Smapi.Errors.HResultException</see> The exception that is thrown when an error occurs on unmanaged layer.
        /// </remarks>
        public virtual ScommHResult AppendRequest(ProtocolType protocolType, AddressType addressType, Ecus.EcuSystem ecuSystem, byte[] request)
        {
            SimpleExceptionThrower seth = new SimpleExceptionThrower();

            try
            {
                // Only bits 8 to 15 are checked. For example, 0x0140 gives 0x01 and is rejected,
                // while 0x0040 gives 0 and passes. Bits above 15 are not checked here.
                if (0 != unchecked((byte)((int)ecuSystem >> 8)))
                {
                    string txt = string.Format("Can only create requests for real CAN addresses. 0x{0:X4} is not a real address.",
                        (int)ecuSystem);

                    seth.Message = txt;
                    seth.ErrorGroup = ErrorGroup.Application;
                    seth.ErrorAction = ErrorAction.Retry;
                    // If CreateError returns without throwing, the catch blocks are skipped and
                    // execution continues to the byte overload, even for a rejected address.
                    seth.CreateError(ScommHResult.EN_INVALIDARG);
                }
            }
            catch (HResultException ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this point. Every other
                // exception is turned into a result code by HandleException.
                throw ex;
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }

            // Only the low byte is passed on; for example, 0x0040 becomes 0x40.
            return this.AppendRequest(protocolType, addressType, (byte)((int)ecuSystem), request);
        }

        /// <remarks>
        /// Exceptions:
        /// <see cref="HResultException">Smapi.Errors.HResultException</see> The exception that is thrown when an error occurs on unmanaged layer.
        /// </remarks>
        public virtual ScommHResult AppendResponse(int index, Ecus.EcuSystem ecuSystem, byte[] response, int resultCode)
        {
            SimpleExceptionThrower seth = new SimpleExceptionThrower();

            try
            {
                // Same bits 8 to 15 test as AppendRequest. For example, 0x0240 is rejected and
                // 0x0012 passes.
                if (0 != unchecked((byte)((int)ecuSystem >> 8)))
                {
                    string txt = string.Format("Can only create responses for real CAN addresses. 0x{0:X4} is not a real address.",
                        (int)ecuSystem);

                    seth.Message = txt;
                    seth.ErrorGroup = ErrorGroup.Application;
                    seth.ErrorAction = ErrorAction.Retry;
                    seth.CreateError(ScommHResult.EN_INVALIDARG);
                }
            }
            catch (HResultException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }

            // The index and result code are passed through unchanged. The system value is cut down
            // to its low byte.
            return this.AppendResponse(index, (byte)((int)ecuSystem), response, resultCode);
        }

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
        /// The class that implements IDisposable should override this method.
        /// </summary>
        protected override void Dispose(bool explicitDisposing)
        {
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
