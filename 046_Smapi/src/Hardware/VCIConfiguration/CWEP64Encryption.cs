/*
 * Fixes the WEP base encryption settings to WEP64 mode, so keys must be 10 hex digits.
 */
using Smapi.Utils;

using Smapi.Errors;

namespace Smapi.Hardware.VCIConfiguration
{
	class CWEP64Encryption: 
		CWEPBaseEncryption
	{
		public CWEP64Encryption():
			base(ICNetworkEncryption.EncryptionModeEnum.WEP64)
		{

		}
	}
}
