using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Scomm.Enterprise
{
	/// <summary>
	/// Bit flags, so values are combined with bitwise or; each member must stay a distinct power of
	/// two.
	/// </summary>
	enum ScommLoggingDefinitions : int
	{
		ScommLogDln = 0x0001,
		ScommLogTrp = 0x0002,
		ScommLogApp = 0x0004,
		ScommLogFlush = 0x0008,
		//flush trp comm after each write
		ScommLogAppend = 0x0010,
		//open trace file for append only
		ScommLogDelete = 0x0020,
		//open trace file for delete

		ScommLogScommApp = 0x0040,

		ScommLogAllInBatch = 0x0080,
		//send the log to the Scomm using only one function call

		ScommLogDefault = (ScommLogDln | ScommLogTrp | ScommLogApp),
	}
}
