/*
 * Binds a native configuration-handler pointer into the error-holding, disposable base chain and
 * adds no behaviour of its own.
 */
namespace Smapi.Config
{
	internal unsafe partial class CSCOMMConfiguration :
		ErrorInfoHolder,
		ICSCOMMConfiguration
	{
		public CSCOMMConfiguration(ICS_SCOMMConfigurationHandler* scommConfigurationHandlerInterface)
			: base(scommConfigurationHandlerInterface)
		{ }
	}
}
