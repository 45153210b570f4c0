/*
 * Read-only node description returned by GetDiagnoseNodes and GetEolNodes.
 */
using System;

namespace Smapi.Sops
{
	public interface ICServerInfo
	{
		String FamilyName { get; }
		String EcuName { get; }
		String SparePartNumber { get; }
		Byte CANAddress { get; }
	}
}
