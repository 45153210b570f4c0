/*
 * Fixes the WEP base encryption settings to WEP128 mode, so keys must be 26 hex digits.
 */
using Smapi.Utils;

using Smapi.Errors;

namespace Smapi.Hardware.VCIConfiguration
{
	class CWEP128Encryption:
		CWEPBaseEncryption
	{
		public CWEP128Encryption():
			base(ICNetworkEncryption.EncryptionModeEnum.WEP128)
		{

		}
	}
}
