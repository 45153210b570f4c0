/*
 * Settable fingerprint values, handed out by ICSops through GetReadFingerPrint and
 * GetWriteFingerPrint.
 */
using System;

namespace Smapi.Sops
{
	/// <summary>
	/// Finger print interface 
	/// </summary>
	public interface ICFingerPrint
	{
		UInt32 UsbKey { get; set; }
		Byte ApplicationId { get; set; }
		UInt16 ApplicationVersion { get; set; }
		String OperId { get; set; }
		String Date { get; set; }
		UInt16 RunningNo { get; set; }
	}
}
