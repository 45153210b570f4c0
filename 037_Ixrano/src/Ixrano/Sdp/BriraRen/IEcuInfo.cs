namespace Ixrano.Sdp.BriraRen
{
	/// <summary>
	/// ECU information returned by a BriraRen request.
	/// </summary>
	public interface IEcuInfo
	{
		string EcuFamily { get; set; }

		string EcuAssy { get; set; }

		string HwAssy { get; set; }

		string ConversionPartNo { get; set; }

		bool InBoot { get; set; }
	}
}
