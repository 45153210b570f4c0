using System;
using System.Text;

using Smapi.Ecus;
using Smapi.Errors;
using Smapi.Utils;

namespace Smapi.Hardware
{
    internal partial class CHardware : ErrorInfo, ICHardware
    {
        #region Methods

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public unsafe CHardware(ICS_Hardware* hardwareInterface)
            : base(hardwareInterface)
        {
        }
        #endregion //Construction

        #region Exposed functions
        //-------------------------------------------------------------------------------------------------

        #region ICHardware
        /// <summary>
        /// This method checks if the given USB-key is connected and have a sufficient permission
        /// for commanded action.
        /// </summary>
        public virtual ScommHResult CheckApplicationStartConditions(byte[] allowedPermissions, out string keySerialumber, bool selectVCI, byte testerAddress)
        {
            // Applying a failing result to the thrower ends the try block, so each later step runs
            // only if every earlier one succeeded.
            HardwareExceptionThrower thrower;
            CKWPCommParams kwpParameters;
            ICUSBKeyInfo keyInfo;

            keySerialumber = null;
            keyInfo = null;
            kwpParameters = null;
            thrower = new HardwareExceptionThrower(this);

            // The steps run in a fixed order: one key inserted, key rights allowed, VCI selected
            // or checked, then the tester address written.
            try
            {
                // Check number of inserted keys
                thrower.op_Assign(this.AssertOneKeyIsInserted());

                // We do not care about what key or how many key are inserted as long as
                // the used key has the correct permission. Get the used key info.
                keyInfo = null;
                // keyInfo is used without a null check just below. A failed lookup must therefore
                // leave through the thrower before that point.
                thrower.op_Assign(this.GetUSBKeyInfo(out keyInfo));

                // Try to find the rights enabled by used key inside the allowed rights
                byte rights = (byte)keyInfo.Rights;
                bool isFound = false;
                // The key's rights must equal one of the allowed bytes exactly; there is no
                // bitmask test. An empty array therefore rejects every key.
                for (int i = 0; i < allowedPermissions.Length; i++)
                {
                    byte right = allowedPermissions[i];
                    if (right == rights)
                    {
                        isFound = true;
                        break;
                    }
                }

                // If no permission found, reject the start condition
                if (!isFound)
                {
                    ((BaseExceptionThrower)thrower).Message = "No permission with used USB key.";
                    ((BaseExceptionThrower)thrower).ErrorGroup = ErrorGroup.USBKey;
                    ((BaseExceptionThrower)thrower).ErrorAction = ErrorAction.ConnectHW;
                    // The key serial number is only assigned after the permission check has
                    // passed.
                    thrower.op_Assign(ScommHResult.EN_USBKEY_NOACCESS);
                }

                keySerialumber = keyInfo.SerialNo;

                // Check selectVIC and select if it needs
                if (selectVCI)
                {
                    // When selectVCI is true, one powered VCI is selected. When it is false, the
                    // VCI already in use must pass both the type check and the CAN power check.
                    thrower.op_Assign(this.SelectPoweredIxranoVCI());
                }
                else
                {
                    thrower.op_Assign(this.AssertIsIxranoVCI());
                    thrower.op_Assign(this.AssertIsCanPowerConnectedToVCI());
                }

                // Check the tester is valid diagnostic address and set it if all is right
                if ((0xF9 == testerAddress) ||
                    (0xFA == testerAddress))
                {
                    kwpParameters = null;
                    // The parameters are read, changed and written back, so every KWP setting
                    // except T_addr keeps its current value.
                    thrower.op_Assign(this.GetKWPCommParams(out kwpParameters));

                    kwpParameters.T_addr = testerAddress;

                    thrower.op_Assign(this.SetKWPCommParams(kwpParameters));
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

            return ScommHResult.SN_OK;
        }
        //=================================================================================================

        #endregion
        //-------------------------------------------------------------------------------------------------

        /// <summary>
        /// Build string representation of hardware state
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb;
            CVCIInfo vciInfo;
            CKWPCommParams kwpParams;
            ICUSBKeyInfo keyInfo;

            // Each section has its own try block, so a failure in one section adds an error line
            // and the remaining sections are still written.
            sb = new StringBuilder();

            vciInfo = null;
            kwpParams = null;
            keyInfo = null;
            try
            {
                sb.Append("USB Key Information:");
                try
                {
                    // Key info is read only when exactly one key is inserted; zero keys or several
                    // keys both print the no-key line. A non-zero result from GetUSBKeyInfo leaves
                    // only the heading.
                    if (this.IsOneKeyInserted)
                    {
                        keyInfo = null;
                        if (0 == this.GetUSBKeyInfo(out keyInfo))
                        {
                            sb.AppendFormat("\r\n{0}", keyInfo.ToString());
                        }
                    }
                    else
                    {
                        sb.Append("\r\nNo USB key inserted!");
                    }
                }
                catch (HResultException)
                {
                    sb.AppendFormat("\r\nError");
                }

                sb.AppendFormat("\r\n\r\nGeneral VCI Information:");
                try
                {
                    Int16 numChanels = this.NrOfVCIChannels;
                    sb.AppendFormat("\r\nNumber of VCI channels\t\t: {0}", numChanels.ToString());

                    bool isIxranoVCI = this.IsIxranoVCI;
                    sb.AppendFormat("\r\nIxrano VCI\t\t\t: {0}", isIxranoVCI.ToString());

                    bool isCanPowerConnected = this.IsCanPowerConnectedToVCI;
                    sb.AppendFormat("\r\nCAN power connected\t\t: {0}", isCanPowerConnected.ToString());

                    bool hasCanFrames = this.HasVCICanFrames;
                    sb.AppendFormat("\r\nHas CAN frames\t\t\t: {0}", hasCanFrames.ToString());
                }
                catch (HResultException)
                {
                    sb.AppendFormat("\r\nError");
                }

                sb.AppendFormat("\r\n\r\nSpecific VCI Information:");
                try
                {
                    vciInfo = null;
                    if (0 == this.GetVCIInfo(out vciInfo))
                    {
                        sb.AppendFormat("\r\n{0}", vciInfo.ToString());
                    }
                }
                catch (HResultException)
                {
                    sb.AppendFormat("\r\nNo more valid VCI info!");
                }

                sb.AppendFormat("\r\n\r\nKWP Parameter Information:");
                try
                {
                    kwpParams = null;
                    if (0 == this.GetKWPCommParams(out kwpParams))
                    {
                        sb.AppendFormat("\r\n{0}", kwpParams.ToString());
                    }
                }
                catch (HResultException)
                {
                    sb.AppendFormat("\r\nError");
                }
            }
            catch
            {
                sb.Append("\r\nError");
            }

            return sb.ToString();
        }
        //=================================================================================================

        /// <summary>
        /// Dispose the object. If explicitDisposing is false the Finalize method has been called.
        /// This method is the real implementation of the IDisposable interface.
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
        #endregion
    }
}
