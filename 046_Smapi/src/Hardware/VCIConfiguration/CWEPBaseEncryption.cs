/*
 * Holds WEP network security settings (mode, authentication type, active key index, four keys and
 * a passphrase) and moves them to and from the WEP64_WEP128 XML node under NETWORK_SECURITY. Each
 * key has two copies, each with its own flag: one read from XML by LoadFromString and one assigned
 * by the validated SetEncryptionKeyN methods. WriteToXml chooses per key which copy to emit and
 * prefers the set copy. When a passphrase is set, it emits the passphrase instead of any keys. The
 * setters validate with regular expressions and report bad input through SimpleExceptionThrower
 * with EN_INVALIDARG, while the Reset methods only clear flags. The mode is fixed at construction
 * and selects the key length used in validation.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

using Smapi.Utils;

using Smapi.Errors;

namespace Smapi.Hardware.VCIConfiguration
{
	class CWEPBaseEncryption:
		ICWEPEncryption
	{
		#region members

		/// <summary>
		/// Fixed at construction; WEP64 selects 10-digit key validation and every other mode
		/// selects 26 digits.
		/// </summary>
		ICNetworkEncryption.EncryptionModeEnum		_encryptionMode;

		ICWEPEncryption.AuthenticationType			_authentication;

		/// <summary>
		/// Index of the key in use. SetActiveKey limits it to 1 through 4, but LoadFromString
		/// stores any integer it parses.
		/// </summary>
		int											_activeKey;
		
		/// <summary>
		/// Keys accepted by SetEncryptionKeyN. The text is kept after a Reset; only the matching
		/// flag below is cleared.
		/// </summary>
		string										_setEncryptionKey1;
		string										_setEncryptionKey2;
		string										_setEncryptionKey3;
		string										_setEncryptionKey4;
		
		/// <summary>
		/// True once the matching key was set and not reset since; WriteToXml then prefers the set
		/// key over the read one.
		/// </summary>
		bool										_encryptionKey1IsSet;
		bool										_encryptionKey2IsSet;
		bool										_encryptionKey3IsSet;
		bool										_encryptionKey4IsSet;
		
		/// <summary>
		/// Keys taken unvalidated from the XML attributes key1 to key4; they are written back only
		/// when the matching set flag is false.
		/// </summary>
		string										_readEncryptionKey1;
		string										_readEncryptionKey2;
		string										_readEncryptionKey3;
		string										_readEncryptionKey4;
		
		/// <summary>
		/// True once LoadFromString found the attribute. Nothing here clears it, so a later load
		/// that lacks the attribute keeps the older value.
		/// </summary>
		bool										_encryptionKey1IsRead;
		bool										_encryptionKey2IsRead;
		bool										_encryptionKey3IsRead;
		bool										_encryptionKey4IsRead;

		/// <summary>
		/// When _passphraseIsSet is true, WriteToXml writes this passphrase and no key attributes
		/// at all.
		/// </summary>
		string										_setPassphrase;
		bool										_passphraseIsSet;

		#endregion
			
		/// <summary>
		/// Starts with Open authentication, key 1 active, empty keys, and no key or passphrase
		/// marked as set or read. WriteToXml on a fresh object therefore emits only
		/// authentication_type and active_key.
		/// </summary>
		public CWEPBaseEncryption(ICNetworkEncryption.EncryptionModeEnum encryptionMode)
		{
			_encryptionMode = encryptionMode;

			_authentication = ICWEPEncryption.AuthenticationType.Open;
			_activeKey = 1;

			_setEncryptionKey1 = string.Empty;
			_setEncryptionKey2 = string.Empty;
			_setEncryptionKey3 = string.Empty;
			_setEncryptionKey4 = string.Empty;

			_encryptionKey1IsSet = false;
			_encryptionKey2IsSet = false;
			_encryptionKey3IsSet = false;
			_encryptionKey4IsSet = false;

			_readEncryptionKey1 = string.Empty;
			_readEncryptionKey2 = string.Empty;
			_readEncryptionKey3 = string.Empty;
			_readEncryptionKey4 = string.Empty;

			_encryptionKey1IsRead = false;
			_encryptionKey2IsRead = false;
			_encryptionKey3IsRead = false;
			_encryptionKey4IsRead = false;

			_setPassphrase = string.Empty;
			_passphraseIsSet = false;
		}

		#region XML file handling

		/// <summary>
		/// Reads attributes of the WEP64_WEP128 node. authentication_type and active_key are
		/// required and parsed first; key1 to key4 are optional. A false return can leave fields
		/// from earlier steps already changed: a valid authentication_type with a missing
		/// active_key updates _authentication and then returns false. No passphrase attribute is
		/// read.
		/// </summary>
		public virtual bool LoadFromString(XmlHandler xmlHandler)
		{
			XmlAttribute authentication_type_attribute = xmlHandler.GetAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "authentication_type");
			if (authentication_type_attribute == null)
			{
				return false;
			}

			// The value is upper-cased before comparing, so 'open', 'Open' and 'OPEN' all select
			// Open; any other text fails the load.
			if(authentication_type_attribute.Value.ToUpper() == "OPEN")
			{
				_authentication = ICWEPEncryption.AuthenticationType.Open;
			}
			else if (authentication_type_attribute.Value.ToUpper() == "SHARED_KEY")
			{
				_authentication = ICWEPEncryption.AuthenticationType.SharedKey;
			}
			else
			{
				return false;
			}

			XmlAttribute active_key_attribute = xmlHandler.GetAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "active_key");
			if (active_key_attribute == null)
			{
				return false;
			}
			else
			{
				try
				{
					// Convert.ToInt32 throws for non-numeric or out-of-range text such as 'x' or
					// '99999999999', and the catch turns that into false. The parsed number is not
					// checked against 1 to 4.
					_activeKey = Convert.ToInt32(active_key_attribute.Value);
				}
				catch (Exception)
				{
					return false;
				}
			}

			// Key text is stored without the hex-length check that the setters apply.
			XmlAttribute key1_attribute = xmlHandler.GetAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key1");
			if (key1_attribute != null)
			{
				_readEncryptionKey1 = key1_attribute.Value;
				_encryptionKey1IsRead = true;
			}

			XmlAttribute key2_attribute = xmlHandler.GetAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key2");
			if (key2_attribute != null)
			{
				_readEncryptionKey2 = key2_attribute.Value;
				_encryptionKey2IsRead = true;
			}

			XmlAttribute key3_attribute = xmlHandler.GetAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key3");
			if (key3_attribute != null)
			{
				_readEncryptionKey3 = key3_attribute.Value;
				_encryptionKey3IsRead = true;
			}

			XmlAttribute key4_attribute = xmlHandler.GetAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key4");
			if (key4_attribute != null)
			{
				_readEncryptionKey4 = key4_attribute.Value;
				_encryptionKey4IsRead = true;
			}

			return true;
		}

		/// <summary>
		/// Writes the node and then its attributes in order: authentication_type, active_key, then
		/// either the passphrase or the keys.
		/// </summary>
		public virtual bool WriteToXml(XmlHandler xmlHandler)
		{
			// Created first so the CreateAttribute calls below have a node to attach to. If the
			// default case returns false, the node has already been made.
			xmlHandler.CreateNode("KVASER/NETWORK_SECURITY/WEP64_WEP128");

			switch(_authentication)
			{
				case ICWEPEncryption.AuthenticationType.Open:
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "authentication_type", "OPEN");
					break;
				case ICWEPEncryption.AuthenticationType.SharedKey:
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "authentication_type", "SHARED_KEY");
					break;
				default:
					return false;
			}

			xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "active_key", _activeKey.ToString());

			// A set passphrase replaces all four keys in the output, even keys that were set or
			// read.
			if (_passphraseIsSet == true)
			{
				xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "passphrase", _setPassphrase);
			}
			else
			{
				// For each key the set value wins over the read value, and with neither flag no
				// attribute is written. Example: if key1 was read from XML and then
				// SetEncryptionKey1 is called, the new key is written; after ResetEncryptionKey1
				// the read key is written again.
				if(_encryptionKey1IsSet == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key1", _setEncryptionKey1);
				}
				else if (_encryptionKey1IsRead == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key1", _readEncryptionKey1);
				}

				if(_encryptionKey2IsSet == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key2", _setEncryptionKey2);
				}
				else if (_encryptionKey2IsRead == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key2", _readEncryptionKey2);
				}

				if(_encryptionKey3IsSet == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key3", _setEncryptionKey3);
				}
				else if (_encryptionKey3IsRead == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key3", _readEncryptionKey3);
				}

				if(_encryptionKey4IsSet == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key4", _setEncryptionKey4);
				}
				else if (_encryptionKey4IsRead == true)
				{
					xmlHandler.CreateAttribute("KVASER/NETWORK_SECURITY/WEP64_WEP128", "key4", _readEncryptionKey4);
				}
			}
			
			return true;
		}

		#endregion


		public virtual ICNetworkEncryption.EncryptionModeEnum EncryptionMode
		{
			get
			{
				return _encryptionMode;
			}
		}

		public virtual ICWEPEncryption.AuthenticationType Authentication
		{
			get
			{
				return _authentication;
			}
		}

		/// <summary>
		/// Only the two known enum values are accepted. An integer cast to the enum type outside
		/// them reaches the default branch and leaves _authentication unchanged.
		/// </summary>
		public virtual ScommHResult SetAuthentication(ICWEPEncryption.AuthenticationType authentication)
		{
			SimpleExceptionThrower exceptionThrower = new SimpleExceptionThrower();

			switch(authentication)
			{
				case ICWEPEncryption.AuthenticationType.Open:
				case ICWEPEncryption.AuthenticationType.SharedKey:
					_authentication = authentication;
					return ScommHResult.SN_OK;
				default:
					// The error details are filled in before CreateError is called with
					// EN_INVALIDARG; the same code is returned if control comes back.
					exceptionThrower.Message = "Input 'authentication' is not valid.";
					exceptionThrower.ErrorGroup = ErrorGroup.Application;
					exceptionThrower.ErrorAction = ErrorAction.Retry;			//If the format of an input parameter is incorrect an error should be thrown
					exceptionThrower.CreateError(ScommHResult.EN_INVALIDARG);
					return ScommHResult.EN_INVALIDARG;
			}
		}

		public virtual int ActiveKey
		{
			get
			{
				return _activeKey;
			}
		}

		/// <summary>
		/// Accepts 1 to 4 only; for example, 0 or 5 leaves _activeKey unchanged and yields
		/// EN_INVALIDARG.
		/// </summary>
		public virtual ScommHResult SetActiveKey(int activeKey)
		{
			SimpleExceptionThrower exceptionThrower = new SimpleExceptionThrower();

			switch(activeKey)
			{
				case 1:
				case 2:
				case 3:
				case 4:
					_activeKey = activeKey;
					return ScommHResult.SN_OK;
				default:
					exceptionThrower.Message = "Input 'activeKey' is not valid.";
					exceptionThrower.ErrorGroup = ErrorGroup.Application;
					exceptionThrower.ErrorAction = ErrorAction.Retry;			//If the format of an input parameter is incorrect an error should be thrown
					exceptionThrower.CreateError(ScommHResult.EN_INVALIDARG);
					return ScommHResult.EN_INVALIDARG;
			}
		}

		/// <summary>
		/// The mode chooses the required length: WEP64 needs exactly 10 hex digits and any other
		/// mode needs 26. For example, '0123456789' is accepted under WEP64 but rejected under
		/// WEP128. A null key makes Regex.IsMatch throw ArgumentNullException rather than return
		/// EN_INVALIDARG. The same rules apply to keys 2 to 4.
		/// </summary>
		public virtual ScommHResult SetEncryptionKey1(string encryptionKey)
		{
			SimpleExceptionThrower exceptionThrower = new SimpleExceptionThrower();

			if (_encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP64)
			{
				if(ValidateEncryptionKey(encryptionKey, 10))
				{
					_setEncryptionKey1 = encryptionKey;
					_encryptionKey1IsSet = true;
					return ScommHResult.SN_OK;
				}
			}
			else	//WEP128
			{
				if(ValidateEncryptionKey(encryptionKey, 26))
				{
					_setEncryptionKey1 = encryptionKey;
					_encryptionKey1IsSet = true;
					return ScommHResult.SN_OK;
				}
			}

			exceptionThrower.Message = "Input 'encryptionKey' is not valid.";
			exceptionThrower.ErrorGroup = ErrorGroup.Application;
			exceptionThrower.ErrorAction = ErrorAction.Retry;			//If the format of an input parameter is incorrect an error should be thrown
			exceptionThrower.CreateError(ScommHResult.EN_INVALIDARG);
			return ScommHResult.EN_INVALIDARG;
		}

		/// <summary>
		/// Clears only the set flag; the key text stays, and WriteToXml falls back to the read key
		/// if there is one.
		/// </summary>
		public virtual ScommHResult ResetEncryptionKey1()
		{
			_encryptionKey1IsSet = false;
			return ScommHResult.SN_OK;
		}

		public virtual ScommHResult SetEncryptionKey2(string encryptionKey)
		{
			SimpleExceptionThrower exceptionThrower = new SimpleExceptionThrower();

			if (_encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP64)
			{
				if(ValidateEncryptionKey(encryptionKey, 10))
				{
					_setEncryptionKey2 = encryptionKey;
					_encryptionKey2IsSet = true;
					return ScommHResult.SN_OK;
				}
			}
			else	//WEP128
			{
				if(ValidateEncryptionKey(encryptionKey, 26))
				{
					_setEncryptionKey2 = encryptionKey;
					_encryptionKey2IsSet = true;
					return ScommHResult.SN_OK;
				}
			}

			exceptionThrower.Message = "Input 'encryptionKey' is not valid.";
			exceptionThrower.ErrorGroup = ErrorGroup.Application;
			exceptionThrower.ErrorAction = ErrorAction.Retry;			//If the format of an input parameter is incorrect an error should be thrown
			exceptionThrower.CreateError(ScommHResult.EN_INVALIDARG);
			return ScommHResult.EN_INVALIDARG;
		}

		public virtual ScommHResult ResetEncryptionKey2()
		{
			_encryptionKey2IsSet = false;
			return ScommHResult.SN_OK;
		}

		public virtual ScommHResult SetEncryptionKey3(string encryptionKey)
		{
			SimpleExceptionThrower exceptionThrower = new SimpleExceptionThrower();

			if (_encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP64)
			{
				if(ValidateEncryptionKey(encryptionKey, 10))
				{
					_setEncryptionKey3 = encryptionKey;
					_encryptionKey3IsSet = true;
					return ScommHResult.SN_OK;
				}
			}
			else	//WEP128
			{
				if(ValidateEncryptionKey(encryptionKey, 26))
				{
					_setEncryptionKey3 = encryptionKey;
					_encryptionKey3IsSet = true;
					return ScommHResult.SN_OK;
				}
			}

			exceptionThrower.Message = "Input 'encryptionKey' is not valid.";
			exceptionThrower.ErrorGroup = ErrorGroup.Application;
			exceptionThrower.ErrorAction = ErrorAction.Retry;			//If the format of an input parameter is incorrect an error should be thrown
			exceptionThrower.CreateError(ScommHResult.EN_INVALIDARG);
			return ScommHResult.EN_INVALIDARG;
		}

		public virtual ScommHResult ResetEncryptionKey3()
		{
			_encryptionKey3IsSet = false;
			return ScommHResult.SN_OK;
		}

		public virtual ScommHResult SetEncryptionKey4(string encryptionKey)
		{
			SimpleExceptionThrower exceptionThrower = new SimpleExceptionThrower();

			if (_encryptionMode == ICNetworkEncryption.EncryptionModeEnum.WEP64)
			{
				if(ValidateEncryptionKey(encryptionKey, 10))
				{
					_setEncryptionKey4 = encryptionKey;
					_encryptionKey4IsSet = true;
					return ScommHResult.SN_OK;
				}
			}
			else	//WEP128
			{
				if(ValidateEncryptionKey(encryptionKey, 26))
				{
					_setEncryptionKey4 = encryptionKey;
					_encryptionKey4IsSet = true;
					return ScommHResult.SN_OK;
				}
			}

			exceptionThrower.Message = "Input 'encryptionKey' is not valid.";
			exceptionThrower.ErrorGroup = ErrorGroup.Application;
			exceptionThrower.ErrorAction = ErrorAction.Retry;			//If the format of an input parameter is incorrect an error should be thrown
			exceptionThrower.CreateError(ScommHResult.EN_INVALIDARG);
			return ScommHResult.EN_INVALIDARG;
		}

		public virtual ScommHResult ResetEncryptionKey4()
		{
			_encryptionKey4IsSet = false;
			return ScommHResult.SN_OK;
		}

		/// <summary>
		/// Passphrase rules do not depend on the mode; ValidatePassphrase defines them.
		/// </summary>
		public virtual ScommHResult SetPassphrase(string passphrase)
		{
			SimpleExceptionThrower exceptionThrower = new SimpleExceptionThrower();

			if(ValidatePassphrase(passphrase) == true)
			{
				_setPassphrase = passphrase;
				_passphraseIsSet = true;
				return ScommHResult.SN_OK;
			}

			exceptionThrower.Message = "Input 'passphrase' is not valid.";
			exceptionThrower.ErrorGroup = ErrorGroup.Application;
			exceptionThrower.ErrorAction = ErrorAction.Retry;			//If the format of an input parameter is incorrect an error should be thrown
			exceptionThrower.CreateError(ScommHResult.EN_INVALIDARG);
			return ScommHResult.EN_INVALIDARG;
		}

		/// <summary>
		/// After this call WriteToXml writes the keys again instead of the passphrase.
		/// </summary>
		public virtual ScommHResult ResetPassphrase()
		{
			_passphraseIsSet = false;
			return ScommHResult.SN_OK;
		}

		/// <summary>
		/// Prints mode, authentication, active key and the four set flags; key text, read keys and
		/// the passphrase are not printed.
		/// </summary>
		public override string ToString()
		{
			StringBuilder	builder = new StringBuilder();

			builder.AppendFormat("   Encryption:");
			builder.AppendFormat("\r\n      Encryption mode         :{0}", EncryptionMode);
			builder.AppendFormat("\r\n      Authentication          :{0}",Authentication);
			builder.AppendFormat("\r\n      Active key              :{0}",ActiveKey);
			builder.AppendFormat("\r\n      Encryption key 1 is set :{0}",_encryptionKey1IsSet.ToString());
			builder.AppendFormat("\r\n      Encryption key 2 is set :{0}",_encryptionKey2IsSet.ToString());
			builder.AppendFormat("\r\n      Encryption key 3 is set :{0}",_encryptionKey3IsSet.ToString());
			builder.AppendFormat("\r\n      Encryption key 4 is set :{0}",_encryptionKey4IsSet.ToString());

			return builder.ToString();
		}

		#region Help members

		/// <summary>
		/// Returns true when the pattern matches anywhere in the string, unless the pattern itself
		/// is anchored.
		/// </summary>
		private bool ValidateWithRegex(string toValidate, string regexPattern)
		{
			Regex regEx = new Regex(regexPattern);

			return regEx.IsMatch(toValidate);
		}

		private bool ValidateEncryptionKey(string toValidate, uint length)
		{
			// With length 10 the pattern is \A[0-9A-Fa-f]{10}\Z, so exactly ten hex digits of
			// either case match, while nine or eleven do not. \Z also matches before one final
			// newline, so a single trailing newline passes.
			string regexPattern = "\\A[0-9A-Fa-f]{" + length.ToString() + "}\\Z";
			Regex regEx = new Regex(regexPattern);
			
			return regEx.IsMatch(toValidate);
		}

		private bool ValidatePassphrase(string toValidate)
		{
			// Allows 0 to 63 characters from space through tilde, the printable ASCII range. An
			// empty passphrase is therefore valid and a 64-character one is not; \Z again lets one
			// trailing newline through.
			string regexPattern = @"\A[\u0020-\u007E]{0,63}\Z";
			Regex regEx = new Regex(regexPattern);
			
			return regEx.IsMatch(toValidate);
		}

		#endregion
	}
}
