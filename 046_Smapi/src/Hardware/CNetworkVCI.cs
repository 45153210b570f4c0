using System;               // exception types and logging
using System.Text;          // text managing stuff
using System.Diagnostics;   // logging
using System.Runtime.InteropServices;
using Smapi;                // base handling
using Smapi.Utils;          // exception thrower for convenient code


namespace Smapi.Hardware
{
    /// <summary>
    /// Inner command access COM class that wraps COM object.
    /// </summary>
    ///
    internal partial class CNetworkVCI : NativeInterfaceBase2, ICNetworkVCI
    {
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


        /// <summary>
        /// Populates line separated variables into 
        /// a string.
        /// </summary>
        /// <returns>
        /// The variable descriptors as a string.
        /// </returns>
        ///
        public override string ToString()
        {
            //
            // Mask password.
            //
            StringBuilder passwordStarBuilder = new StringBuilder();
            // One star per password character, so only the length is shown and never the password
            // itself. Example: length 5 gives "*****".
            uint i = 0;
            // The if guard keeps the do-while from appending a star when the length is zero, so an
            // empty password shows as an empty field.
            if ( i < ConnectionPasswordLength )
            {
                do
                {
                    passwordStarBuilder.Append( "*");
                    ++i;
                }
                while ( i < ConnectionPasswordLength );
            } // if ( i < ConnectionPasswordLength )


            //
            // Build return string.
            //
            StringBuilder output = new StringBuilder();
            output.AppendFormat( "Configured name     : {0}", ConfiguredName );
            output.AppendFormat(
                "\r\nAccessibility       : {0}",
                (ICNetworkVCI.AccessibilityType)Accessibility );
            output.AppendFormat(
                "\r\nUsage               : {0}",
                (ICNetworkVCI.UsageType)Usage );
            bool isStored = IsStored;
            output.AppendFormat(
                "\r\nIsStored            : {0}",
                isStored.ToString() );
            bool requestConnection = RequestConnection;
            output.AppendFormat(
                "\r\nRequest connection  : {0}",
                requestConnection.ToString() );
            output.AppendFormat(
                "\r\nPassword (length)   : {0}",
                passwordStarBuilder.ToString() );
            output.AppendFormat(
                "\r\nEAN number          : {0}",
                EANNumber );
            output.AppendFormat(
                "\r\nSerial number       : {0}",
                SerialNumber );
            output.AppendFormat(
                "\r\nFirmware version    : {0}",
                FirmwareVersion );
            output.AppendFormat(
                "\r\nDevice IP-address   : {0}",
                DeviceIpAddress );
            output.AppendFormat(
                "\r\nClient IP-address   : {0}",
                ClientIpAddress );
            // The properties are read one by one while the text is built, so each read goes to the
            // native interface. After disposal these reads can fail and stop ToString.
            bool isIxranoVci = IsIxranoVCI;
            output.AppendFormat(
                "\r\nIsIxranoVCI         : {0}",
                isIxranoVci.ToString() );

            return output.ToString();
        }


        #region protected methods
        /// <summary>
        /// Cleanup before relaese
        /// </summary>
        /// <param name="disposing">
        /// 'true'  To release managed resources first and then all disposable (MyResource)
        ///          object methods
        /// 'false' If called from finalize, this will release only unmanaged (native) 
        ///          resources. The object wont be aware if its contained object is disposed or not
        /// </param>
        ///                                                                      
        protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
        {
            // Same try/finally chaining as the base classes, so CNetworkVCI, NativeInterfaceBase2
            // and NativeHandle each get their turn even if one level throws.
            if ( disposing == true )
            {
                try
                {
                    MyDispose();
                }
                finally
                {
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
                    base.Dispose( false );
                }
            }
        }
        #endregion // protected methods
    } // class CNetworkVCI
} // namespace Smapi.Hardware
