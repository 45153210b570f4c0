using System;
using System.Collections.Generic;
using Smapi.Errors;

namespace Smapi.Sops
{
	/// <summary>
	/// USe Case Fault interface
	/// </summary>
	public interface IUnitFunctionConfig
	{
		/// <summary>
		/// 16-bit key under which ICSops stores this node.
		/// </summary>
		UInt16 Name { get; }

		#region UC Interface 

		/// <summary>
		/// The new node is returned through uc.
		/// </summary>
		ScommHResult AddUc(UInt16 name, out IUnitConfig uc);

		ScommHResult RemoveUc(UInt16 name);

		ScommHResult GetUc(UInt16 name, out IUnitConfig uc);

		ScommHResult GetUcs(out Dictionary<UInt16, IUnitConfig> ucs);

		#endregion

		/// <summary>
		/// Interface to the Use Case node
		/// </summary>
		public interface IUnitConfig
		{
			/// <summary>
			/// 16-bit key under which the parent stores this node.
			/// </summary>
			UInt16 Name { get; }

			ScommHResult AddScn(UInt16 scn);

			ScommHResult RemoveScn(UInt16 scn);

			/// <summary>
			/// The numbers come back as one array.
			/// </summary>
			ScommHResult GetScns(out UInt16[] scns);
		}
	}
}
