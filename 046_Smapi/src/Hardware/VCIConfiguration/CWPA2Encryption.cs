using System;               // exception types and logging
using System.Diagnostics;   // logging and tracing
using System.Text;          // string buider
using System.Xml;           // XML handling
using Smapi;                // for result values
using Smapi.Utils;          // for XML handling
using Smapi.Hardware;
using Smapi.Hardware.VCIConfiguration;


namespace Smapi.Hardware.VCIConfiguration
{
    /// <summary>
    /// Inner configuration class that represents WPA2 encryption.
    /// </summary>
    ///
    internal class CWPA2Encryption : CWPABaseEncryption
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        ///
        public CWPA2Encryption() 
            : base( ICNetworkEncryption.EncryptionModeEnum.WPA2 )
        {
            // void
        }
    } // class CWPA2Encryption
}
