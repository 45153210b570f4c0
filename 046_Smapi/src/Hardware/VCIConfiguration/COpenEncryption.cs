using System;               // exception types and logging
using System.Diagnostics;   // logging and tracing
using System.Text;          // string buider
using Smapi;                // for result values
using Smapi.Utils;          // for XML handling
using Smapi.Hardware;
using Smapi.Hardware.VCIConfiguration;


namespace Smapi.Hardware.VCIConfiguration
{
    /// <summary>
    /// Inner configuration class that represents open encryption.
    /// </summary>
    ///
    internal class COpenEncryption : ICNetworkEncryption
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        ///                
        public COpenEncryption()
            :base()
        {
            // void
        }


        /// <summary>
        /// Returns the type of encryption that this object represents.
        /// </summary>
        /// <seealso cref="ICNetworkEncryption.EncryptionModeEnum"/>
        ///
        public virtual ICNetworkEncryption.EncryptionModeEnum EncryptionMode
        {
            get
            {
                // Open encryption has no settings, so the mode is fixed and not stored.
                return ICNetworkEncryption.EncryptionModeEnum.Open;
            }
        }


        /// <summary>
        /// Populates white-space separated variables into 
        /// a string.
        /// </summary>
        /// <returns>
        /// The variable descriptors as a string.
        /// </returns>
        /// <note>
        /// Ends without a trailing blank.
        /// </note>
        ///
        public override string ToString()
        {
            StringBuilder bldrAttributes = new StringBuilder();

            //
            // Attributes specific to all encryption.
            //
            bldrAttributes.AppendFormat(
                "   Encryption:" );
            bldrAttributes.AppendFormat(
                "\r\n      Encryption mode :{0}",
                this.EncryptionMode );

            //
            // Return the collected endpoint information.
            //
            return bldrAttributes.ToString();
        }
    } // class COpenEncryption
}
