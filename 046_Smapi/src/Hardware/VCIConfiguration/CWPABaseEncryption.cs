using System;               // exception types and logging
using System.Diagnostics;   // logging and tracing
using System.Runtime.InteropServices;
using System.Text;          // string buider
using System.Text.RegularExpressions;
using System.Xml;           // XML handling
using Smapi;                // for result values
using Smapi.Errors;         // error objects and result values
using Smapi.Utils;          // for XML handling
using Smapi.Hardware;
using Smapi.Hardware.VCIConfiguration;


namespace Smapi.Hardware.VCIConfiguration
{
    /// <summary>
    /// Inner configuration class that represents WPA encryption.
    /// </summary>
    ///
    internal class CWPABaseEncryption : ICWPAEncryption
    {
        #region private members
        /// <summary>
        /// Encryption mode.
        /// </summary>
        ///
        private ICNetworkEncryption.EncryptionModeEnum  _encryptionMode;
        
        /// <summary>
        /// Group encryption.
        /// </summary>
        ///
        private ICWPAEncryption.EncryptionType      _groupEncryption;
        
        /// <summary>
        /// Pairwise encryption.
        /// </summary>
        ///
        private ICWPAEncryption.EncryptionType      _pairwiseEncryption;
        
        /// <summary>
        /// Encryption key to use.
        /// </summary>
        ///
        private string              _setEncryptionKey;
        
        /// <summary>
        /// Encryption key has been set.
        /// </summary>
        ///
        private bool                _encryptionKeyIsSet;
        
        /// <summary>
        /// Encryption key that has been read.
        /// </summary>
        ///
        private string              _readEncryptionKey;
        
        /// <summary>
        /// Encryption key has been read.
        /// </summary>
        ///
        private bool                _encryptionKeyIsRead;
        
        /// <summary>
        /// Passphrase to use.
        /// </summary>
        ///
        private string              _setPassphrase;
        
        /// <summary>
        /// Passphrase has been set.
        /// </summary>
        ///
        private bool                _passphraseIsSet;
        #endregion // private members


        /// <summary>
        /// Constructor.
        /// </summary>
        ///                
        public CWPABaseEncryption( ICNetworkEncryption.EncryptionModeEnum encryptionMode )
        {
            //
            // When these properties are not correctly configured,
            // all calls to SetInfo will fail.
            //
            _encryptionMode = encryptionMode;
            // WPA defaults to TKIP; every other mode, WPA2 included, defaults to AES. The defaults
            // are already valid, so WriteToXml succeeds even if the setters were never called.
            if ( encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WPA )
            {
                _groupEncryption    = ICWPAEncryption.EncryptionType.TKIP;
                _pairwiseEncryption = ICWPAEncryption.EncryptionType.TKIP;
            }
            else
            {
                _groupEncryption    = ICWPAEncryption.EncryptionType.AES;
                _pairwiseEncryption = ICWPAEncryption.EncryptionType.AES;
            }
            // Keys start empty with their flags cleared; WriteToXml checks the flags and not the
            // strings, so empty text is never written as a key by default.
            _setEncryptionKey   = String.Empty;
            _encryptionKeyIsSet = false;
            _readEncryptionKey  = String.Empty;
            _encryptionKeyIsRead= false;
            _setPassphrase      = String.Empty;
            _passphraseIsSet    = false;
        }


        /// <summary>
        /// Sets variable data from XML-file.
        /// </summary>
        /// <param name="xmlHandler">
        /// The object used for XML parsing.
        /// </param>
        /// <returns>
        /// True at success, false if there is problems with XML data.
        /// </returns>
        /// <note>
        /// Do not modify order of reading variables. The one with most
        /// mandatory fields should be the first to be called.
        /// </note>
        /// <seealso cref="ICNetworkVCI"/>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool LoadFromString( 
            XmlHandler xmlHandler )
        {
            //
            // Mandatory attributes.
            //

            //
            // Set and verify variables:
            //
            XmlAttribute attribute =
                xmlHandler.GetAttribute(
                    "KVASER/NETWORK_SECURITY/WPA_WPA2",
                    "group_encryption" );
            // A missing group attribute fails the whole load. By then nothing has been changed, so
            // the object keeps its previous state.
            if ( attribute == null )
            {
                return false;
            }

            //
            // Set and verify group encryption.
            // Only AEC and TKIP allowed for WPA and WPA2.
            //
            if ( attribute.Value.ToUpper() == "AES" )
            {
                _groupEncryption = ICWPAEncryption.EncryptionType.AES;
            }
            else if ( attribute.Value.ToUpper() == "TKIP" )
            {
                _groupEncryption = ICWPAEncryption.EncryptionType.TKIP;
            }
            else
            {
                return false;
            }


            //
            // Set and verify variables:
            //
            attribute =
                xmlHandler.GetAttribute(
                    "KVASER/NETWORK_SECURITY/WPA_WPA2",
                    "pairwise_encryption" );
            // If this fails, the group encryption read above stays assigned, so a failed load can
            // leave the object partly updated.
            if ( attribute == null )
            {
                return false;
            }

            //
            // Set and verify pairwise encryption.
            // Only AEC and TKIP allowed for WPA and WPA2.
            //
            if ( attribute.Value.ToUpper() == "AES" )
            {
                _pairwiseEncryption = ICWPAEncryption.EncryptionType.AES;
            }
            else if ( attribute.Value.ToUpper() == "TKIP" )
            {
                _pairwiseEncryption = ICWPAEncryption.EncryptionType.TKIP;
            }
            else
            {
                return false;
            }

            //
            // Optional attribute?
            //
            attribute =
                xmlHandler.GetAttribute(
                    "KVASER/NETWORK_SECURITY/WPA_WPA2",
                    "key" );
            // The key is optional. If it is missing, an earlier read key stays in place with its
            // flag unchanged.
            if ( attribute != null )
            {
                // The loaded key is not checked with ValidateEncryptionKey, so any text in the
                // file is stored and written back as is.
                _readEncryptionKey   = attribute.Value;
                _encryptionKeyIsRead = true;
            }


            //
            // Everything went well.
            //
            return true;
        }


        /// <summary>
        /// Writes variable data to an XML parser.
        /// </summary>
        /// <param name="xmlHandler">
        /// The object used for XML parsing.
        /// </param>
        /// <returns>
        /// True at success, false if an encryption type is not valid.
        /// </returns>
        /// <seealso cref="LoadFromString( XmlHandler )"/>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool WriteToXml( 
            XmlHandler xmlHandler )
        {
            //
            // Create the WPA WPA2 encryption node.
            //
            xmlHandler.CreateNode(
                "KVASER/NETWORK_SECURITY/WPA_WPA2" );

            //
            // Create the mandatory encryption attributes.
            //
            switch ( _groupEncryption )
            {
                case ICWPAEncryption.EncryptionType.AES:
                {
                    xmlHandler.CreateAttribute(
                        "KVASER/NETWORK_SECURITY/WPA_WPA2",
                        "group_encryption",
                        "AES" );
                    break;
                }

                case ICWPAEncryption.EncryptionType.TKIP:
                {
                    xmlHandler.CreateAttribute(
                        "KVASER/NETWORK_SECURITY/WPA_WPA2",
                        "group_encryption",
                        "TKIP" );
                    break;
                }

                // Reached only if the field holds a value other than AES or TKIP. The setters
                // reject such values, so only a bad enum value set elsewhere gets here.
                default:
                {
                    return false;
                }
            }


            switch ( _pairwiseEncryption )
            {
                case ICWPAEncryption.EncryptionType.AES:
                {
                    xmlHandler.CreateAttribute(
                        "KVASER/NETWORK_SECURITY/WPA_WPA2",
                        "pairwise_encryption",
                        "AES" );
                    break;
                }

                case ICWPAEncryption.EncryptionType.TKIP:
                {
                    xmlHandler.CreateAttribute(
                        "KVASER/NETWORK_SECURITY/WPA_WPA2",
                        "pairwise_encryption",
                        "TKIP" );
                    break;
                }

                default:
                {
                    return false;
                }
            }


            //
            // Create the optional encryption key attribute. (Set has priority)
            //
            if ( _passphraseIsSet == true )
            {
                xmlHandler.CreateAttribute(
                    "KVASER/NETWORK_SECURITY/WPA_WPA2",
                    "passphrase",
                    _setPassphrase );
            }
            else if ( _encryptionKeyIsSet == true )
            {
                xmlHandler.CreateAttribute(
                    "KVASER/NETWORK_SECURITY/WPA_WPA2",
                    "key",
                    _setEncryptionKey );
            }
            else if ( _encryptionKeyIsRead == true )
            {
                xmlHandler.CreateAttribute(
                    "KVASER/NETWORK_SECURITY/WPA_WPA2",
                    "key",
                    _readEncryptionKey );
            }

            //
            // Everything ok.
            // 
            return true;
        }
        #region ICNetworkEncryption setters and getters
        /// <summary>
        /// Returns the type of encryption that this object represents.
        /// </summary>
        /// <seealso cref="ICNetworkEncryption.EncryptionModeEnum"/>
        ///
        public virtual ICNetworkEncryption.EncryptionModeEnum EncryptionMode
        {
            get
            {
                return _encryptionMode;
            }
        }


        /// <summary>
        /// Gets the group encryption to use when connecting to an access point.
        /// </summary>
        /// <see cref="ICWPAEncryption.EncryptionType"/>
        ///
        public virtual ICWPAEncryption.EncryptionType GroupEncryption
        {
            get
            {
                return _groupEncryption;
            }
        }


        /// <summary>
        /// Sets the group encryption to use when connecting to an access point.
        /// </summary>
        /// <returns>
        /// Set result. 'SN_OK' at success, and one of the error codes below at failure.
        /// </returns>
        /// <exception name="global::System.ApplicationException">
        /// S_FALSE if called for an inproper object, never configured with
        /// lower level interface through getters.
        /// </exception>
        /// <seealso cref="ScommHResult"/>
        /// <seealso cref="ICWPAEncryption.EncryptionType"/>
        ///
        public virtual ScommHResult SetGroupEncryption( ICWPAEncryption.EncryptionType groupEncryption )
        {
            // The thrower is given the error details and CreateError is called, but an
            // EN_INVALIDARG result is still returned to the caller.
            SimpleExceptionThrower thrower = new SimpleExceptionThrower();

            //
            // Validate input to make sure it just works.
            //
            switch ( groupEncryption )
            {
                // Only AES and TKIP are accepted. Other enum values, including casts from
                // out-of-range ints, are rejected and leave the field unchanged.
                case ICWPAEncryption.EncryptionType.AES:
                case ICWPAEncryption.EncryptionType.TKIP:
                    // just pass
                    break;
                    
                default:
                {
                    thrower.Message =
                        "Input 'groupEncryption' is not valid.";
                    thrower.ErrorGroup  = ErrorGroup.Application;
                    thrower.ErrorAction = ErrorAction.Retry;
                    thrower.CreateError( ScommHResult.EN_INVALIDARG );
                    return ScommHResult.EN_INVALIDARG;
                }
            }
            
            //
            // ok, so assign.
            //
            _groupEncryption = groupEncryption;
            return ScommHResult.SN_OK;
        }


        /// <summary>
        /// Gets the pairwise encryption to use when connecting to an access point.
        /// </summary>
        /// <see cref="ICWPAEncryption.EncryptionType"/>
        ///
        public virtual ICWPAEncryption.EncryptionType PairwiseEncryption
        {
            get
            {
                return _pairwiseEncryption;
            }
        }


        /// <summary>
        /// Sets the pairwise encryption to use when connecting to an access point.
        /// </summary>
        /// <returns>
        /// Set result. 'SN_OK' at success, and one of the error codes below at failure.
        /// </returns>
        /// <exception name="global::System.ApplicationException">
        /// S_FALSE if called for an inproper object, never configured with
        /// lower level interface through getters.
        /// </exception>
        /// <seealso cref="ScommHResult"/>
        /// <seealso cref="ICWPAEncryption.EncryptionType"/>
        ///
        public virtual ScommHResult SetPairwiseEncryption( ICWPAEncryption.EncryptionType pairwiseEncryption )
        {
            SimpleExceptionThrower thrower = new SimpleExceptionThrower();

            //
            // Validate input to make sure it just works.
            //
            switch ( pairwiseEncryption )
            {
                case ICWPAEncryption.EncryptionType.AES:
                case ICWPAEncryption.EncryptionType.TKIP:
                    // just pass
                    break;
                    
                default:
                {
                    thrower.Message =
                        "Input 'pairwiseEncryption' is not valid.";
                    thrower.ErrorGroup  = ErrorGroup.Application;
                    thrower.ErrorAction = ErrorAction.Retry;
                    thrower.CreateError( ScommHResult.EN_INVALIDARG );
                    return ScommHResult.EN_INVALIDARG;
                }
            }
            
            //
            // ok, so assign.
            //
            _pairwiseEncryption = pairwiseEncryption;
            return ScommHResult.SN_OK;
        }


        /// <summary>
        /// Set encryption key without passphrase.
        /// </summary>
        /// <param name="encryptionKey">
        /// The hex key.
        /// </param>
        /// <returns>
        /// Set result. 'SN_OK' at success, and one of the error codes below at failure.
        /// </returns>
        /// <known_problems>
        /// Validation cannot verify that input really is a valid key.!
        /// </known_problems>
        /// <exception name="global::System.ApplicationException">
        /// S_FALSE if called for an inproper object, never configured with
        /// lower level interface through getters.
        /// </exception>
        /// <seealso cref="ScommHResult"/>
        /// 
        public virtual ScommHResult SetEncryptionKey( string encryptionKey )
        {
            SimpleExceptionThrower thrower = new SimpleExceptionThrower();

            // Requires exactly 64 hex digits, either case, for example "00ff...": 64 characters
            // from 0-9 and A-F.
            if ( ValidateEncryptionKey( encryptionKey, 64 ) == true )
            {
                _setEncryptionKey   = encryptionKey;
                _encryptionKeyIsSet = true;
                return ScommHResult.SN_OK;
            }
            else
            {
                thrower.Message =
                    "Input 'encryptionKey' is not valid.";
                thrower.ErrorGroup  = ErrorGroup.Application;
                thrower.ErrorAction = ErrorAction.Retry;
                thrower.CreateError( ScommHResult.EN_INVALIDARG );
                return ScommHResult.EN_INVALIDARG;
            }
        }


        /// <summary>
        /// Sets so that any SetEncryptionKey is cleared.
        /// </summary>
        /// <returns>
        /// Set result. 'SN_OK' at success, and one of the error codes below at failure.
        /// </returns>
        /// <exception name="global::System.ApplicationException">
        /// S_FALSE if called for an inproper object, never configured with
        /// lower level interface through getters.
        /// </exception>
        /// <seealso cref="ScommHResult"/>
        /// 
        public virtual ScommHResult ResetEncryptionKey()
        {
            // Only the flag is cleared; the old key text stays in memory but is no longer written,
            // and a read key can then be written in its place.
            _encryptionKeyIsSet = false;
            return ScommHResult.SN_OK;
        }


        /// <summary>
        /// Set wpa-passphrase.
        /// </summary>
        /// <param name="passphrase">
        /// A human readable word.
        /// </param>
        /// <returns>
        /// Set result. 'SN_OK' at success, and one of the error codes below at failure.
        /// </returns>
        /// <exception name="global::System.ApplicationException">
        /// S_FALSE if called for an inproper object, never configured with
        /// lower level interface through getters.
        /// </exception>
        /// <seealso cref="ScommHResult"/>
        /// 
        public virtual ScommHResult SetPassphrase( string passphrase )
        {
            SimpleExceptionThrower thrower = new SimpleExceptionThrower();

            // Accepts 0 to 63 printable ASCII characters from space to '~', so an empty passphrase
            // is valid and gets written.
            if ( ValidatePassphrase( passphrase ) == true )
            {
                _setPassphrase   = passphrase;
                _passphraseIsSet = true;
                return ScommHResult.SN_OK;
            }
            else
            {
                thrower.Message =
                    "Input 'passphrase' is not valid.";
                thrower.ErrorGroup  = ErrorGroup.Application;
                thrower.ErrorAction = ErrorAction.Retry;
                thrower.CreateError( ScommHResult.EN_INVALIDARG );
                return ScommHResult.EN_INVALIDARG;
            }
        }


        /// <summary>
        /// Sets so that any SetPassphrase is cleared.
        /// </summary>
        /// <returns>
        /// Set result. 'SN_OK' at success, and one of the error codes below at failure.
        /// </returns>
        /// <exception name="global::System.ApplicationException">
        /// S_FALSE if called for an inproper object, never configured with
        /// lower level interface through getters.
        /// </exception>
        /// <seealso cref="ScommHResult"/>
        /// 
        public virtual ScommHResult ResetPassphrase()
        {
            // Once the passphrase is cleared, WriteToXml falls back to the set key, then to the
            // read key.
            _passphraseIsSet = false;
            return ScommHResult.SN_OK;
        }
        #endregion // ICNetworkEncryption setters and getters

        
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
                "\r\n      Encryption mode       :{0}",
                this.EncryptionMode );
            bldrAttributes.AppendFormat(
                "\r\n      Group encryption      :{0}",
                this.GroupEncryption );
            bldrAttributes.AppendFormat(
                "\r\n      Pairwise encryption   :{0}",
                this.PairwiseEncryption );
            // Only whether a key is set is shown; the key and passphrase texts are never included
            // in this output.
            bool encryptionKeyIsSet = _encryptionKeyIsSet;
            bldrAttributes.AppendFormat(
                "\r\n      Encryption key is set :{0}",
                encryptionKeyIsSet.ToString() );

            //
            // Return the collected endpoint information.
            //
            return bldrAttributes.ToString();
        }
        #region Validation and test methods
        /// <summary>
        /// Validates with regular expressions.
        /// </summary>
        /// <param name="toValidate">
        /// The text to run validation on.
        /// </param>
        /// <param name="regexPattern">
        /// The regex pattern to validate with.
        /// </param>
        /// <return>
        /// True if validation is ok with specified pattern, else false.
        /// </return>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidateWithRegex( string toValidate,
                                        string regexPattern)
        {
            // Not called in this class; the two validators below build their own patterns.
            return System.Text.RegularExpressions.Regex.IsMatch(
                toValidate,
                regexPattern );
        }

        /// <summary>
        /// Validates encryption key with regular expressions.
        /// </summary>
        /// <param name="toValidate">
        /// The text to run validation on.
        /// </param>
        /// <param name="length">
        /// The expected length of the hex key.
        /// </param>
        /// <return>
        /// True if validation is ok, else false.
        /// </return>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidateEncryptionKey( string      toValidate,
                                            uint        length)
        {
            // \A and \Z anchor the whole string. \Z also allows a single trailing newline, so "<64
            // hex>\n" matches too. A null input makes IsMatch throw ArgumentNullException.
            string regexPattern =
                @"\A[0-9A-Fa-f]{" + length.ToString() + "}" + @"\Z";
            return
                System.Text.RegularExpressions.Regex.IsMatch(
                    toValidate,
                    regexPattern );
        }


        /// <summary>
        /// Validates wpa-passphrase key with regular expressions.
        /// </summary>
        /// <param name="toValidate">
        /// The text to run validation on.
        /// </param>
        /// <return>
        /// True if validation is ok, else false.
        /// </return>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidatePassphrase( string     toValidate )
        {
            // Example: "my pass" (7 characters) matches, while 64 characters or any non-ASCII
            // character fails. A null input throws and does not return false.
            string regexPattern =
                @"\A[\u0020-\u007E]{0,63}" + @"\Z";
            return
                System.Text.RegularExpressions.Regex.IsMatch(
                    toValidate,
                    regexPattern );
        }
        #endregion // Validation and test  methods
    } // class CWPABaseEncryption
}
