namespace Ixrano.Sdp.Ecu.Enterprise
{
    using System.Globalization;

    using Ixrano.Sdp.Ecu.Facade.Resource;
    using Ixrano.Sdp.Scomm.Enterprise;
    using Ixrano.Sdp.Scomm.Enterprise.Error;
    using Ixrano.Sdp.Scomm.Resource;
    using Ixrano.Sdp.ScommWrapper;

    /// <summary>
    /// Handle error codes from ICS. This class handles parts of ICS error handling.
    /// It splits the handling into three different ones:
    /// 1. Error found on generic function part (common) of ICS library
    /// 2. Error found on function basis
    /// 3. Errors found on common ICS library parts but not generic functions
    /// These three are collected to a common structure 
    /// in droll and dulm of SDP, called afterwards the SdpErrorInformation.
    /// The DROLL is the DROLL generation tool. That should be used to generation
    /// mapping between ICS error codes to understandable error messages.
    /// </summary>
    /// <remarks> Created 2012-05-26 </remarks>
    internal class ServerErrorHandling
    {
        /// <summary>
        /// Check the error code that has been returned from the last call
        /// to Scomm. This can be either the ICS base error codes or
        /// the error code from a function was the error was in the function table. Then an
        /// extra call is need to get it. The Function error code is the error in
        /// the received struct from the ECU.
        /// </summary>
        /// <param name="serverInfo">The ICSCommonEcu structure.</param>
        /// <param name="errorCode"> Sdp 3 error message.</param>
        /// <remarks> Created 2012-05-26 </remarks>
        internal void CheckError(ServerInfo serverInfo, long errorCode)
        {
            try
            {
                // Code 3 means the real error sits in the function table and needs another call to
                // read it; 0 is success and -1 is plain failure.
                switch (errorCode)
                {
                    case 3:
                        FunctionError(serverInfo);
                        break;

                    case 0:
                        serverInfo.SdpErrorInformation = SdpErrorInformation.OkSdpErrorInformation;
                        break;

                    case -1:
                        serverInfo.SdpErrorInformation = SdpErrorInformation.FailedSdpErrorInformation;
                        break;

                    default:
                        CommonError(serverInfo, errorCode);
                        break;
                }
            }
            catch
            {
                serverInfo.SdpErrorInformation = SdpErrorInformation.FailedSdpErrorInformation;
            }
        }

        /// <summary>
        /// Common error from ICS. This is the most common way to check whether an error occurred.
        /// Call only when IniCommon called from Session.
        /// </summary>
        /// <remarks> Created 2012-05-26 </remarks>
        private void CommonError(ServerInfo serverInfo, long errorCode)
        {
            IcsError icsError;
            // The ICS error details are read from the common ECU before being mapped into
            // SdpErrorInformation.
            serverInfo.IcsCommonEcu.GetErrorInfo(out icsError);
            serverInfo.SdpErrorInformation =
                Ixrano.Sdp.Scomm.Enterprise.Manager.Instance.ErrorHandler.CheckError((int)errorCode, icsError);
        }

        /// <summary>
        /// Handling of the error if the errorcode is an function error.
        /// Function specific error. Is only valid if the error code indicated so.
        /// Best is therefore to call CommonError above and if error was an
        /// function error call this one.
        /// </summary>
        /// <remarks> Created 2012-05-26 </remarks>
        private static void FunctionError(ServerInfo serverInfo)
        {
            // The function error code is read from the server's common ECU, not from
            // serverInfo.IcsCommonEcu.
            var errorCode = serverInfo.SdpServer.IcsCommonEcu.LastErrorInFunction();
            // The code's decimal text is read as hex, so a returned 10 becomes key 0x10, which is
            // 16; a text that is not hex throws, and CheckError catches it.
            int realErrorCodeInt = int.Parse(errorCode.ToString(), NumberStyles.HexNumber);

            // An unknown code leaves expErr null, and it is still passed on with the raw code.
            ExternalErrorCode expErr = null;

            if (serverInfo.SdpServer.Resource.SystemErrorCodes.ContainsKey(
                realErrorCodeInt))
            {
                expErr = serverInfo.SdpServer.Resource.SystemErrorCodes[realErrorCodeInt];
            }

            serverInfo.SdpErrorInformation =
                Ixrano.Sdp.Scomm.Enterprise.Manager.Instance.CreateSdpErrorInformation(expErr, errorCode);
        }
    }
}
