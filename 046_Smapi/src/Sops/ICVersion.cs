/*
 * Read-only view of one version entry, holding the same eleven values that ICSops.AddVersion
 * takes.
 */
using System;

namespace Smapi.Sops
{
	/// <summary>
	/// Version interface
	/// </summary>
	public interface ICVersion
	{
		UInt32 UsbKey { get; }
		Byte ApplicationId { get; }
		UInt16 ApplicationVersion { get; }
		String OperId { get; }
		String Date { get; }
		UInt16 VersionNo { get; }
		UInt16 Type { get; }
		UInt16 Id { get; }
		String OldValue { get; }
		String NewValue { get; }
		String AffectedEcus { get; }
	}
}
