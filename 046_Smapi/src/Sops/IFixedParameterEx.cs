/*
 * Adds two flags to IFixedParameter, each marshalled as a one-byte boolean; ICSops.GetFpcEx
 * returns it.
 */
using System.Runtime.InteropServices;

namespace Smapi.Sops
{
	public interface IFixedParameterEx : IFixedParameter
	{
		bool HasFpcValue { [return: MarshalAs(UnmanagedType.U1)] get; }

		bool HasRpcValue { [return: MarshalAs(UnmanagedType.U1)] get; }
	}
}
