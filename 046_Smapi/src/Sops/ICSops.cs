/*
 * Declares the managed contract for a Sops object: building it from bytes, exporting it back, XML
 * and encrypted-file round trips, and add, remove and get operations for UFCs, ECUs, FPC, RPC and
 * XPC parameters, cable lists, versions and runtime data. Most operations report a ScommHResult
 * and return their objects through out parameters. The interface extends IDisposable, and
 * NativeSopsPointer exposes the underlying native object to unsafe code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Smapi.Errors;

namespace Smapi.Sops
{
	/// <summary>
	/// The Sops interface.
	/// </summary>
	public interface ICSops
		: System.IDisposable
	{
		ushort Size { get; }
		ushort Checksum { get; }
		/// <summary>
		/// The copy is itself an ICSops, and so an IDisposable that needs its own disposal.
		/// </summary>
		ICSops Clone();
		ScommHResult Create(Byte[] data);
		ScommHResult CreateSopsHead(Byte[] data);
		ScommHResult GetByteArray(out Byte[] data);
		/// <summary>
		/// Errors and ClearErrors work on the whole collected set at once; the interface offers no
		/// per-error removal.
		/// </summary>
		ICSopsError[] Errors { get; }
		void ClearErrors();
		ScommHResult GetReadFingerPrint(out ICFingerPrint fingerPrint);
		ScommHResult GetWriteFingerPrint(out ICFingerPrint fingerPrint);
		ScommHResult LoadFromXML(string filename);
		ScommHResult SaveToXML(String filename);
		/// <summary>
		/// Crypto-file loading and saving each come in two overloads, one working on a byte array
		/// in memory and one on a file name.
		/// </summary>
		ScommHResult LoadFromCryptoFile(Byte[] rawEncryptedFile);
		ScommHResult LoadFromCryptoFile(string filename);
		ScommHResult SaveToCryptoFile(out Byte[] rawEncryptedFile);
		ScommHResult SaveToCryptoFile(string filename);

		/// <summary>
		/// Declared unsafe, so reading this pointer requires an unsafe context in the caller.
		/// </summary>
		unsafe sops.ISops* NativeSopsPointer { get; }



		#region Use Case Fault Interface

		ScommHResult AddUfc(UInt16 name, out IUnitFunctionConfig ufc);
		ScommHResult RemoveUfc(UInt16 name);
		ScommHResult RemoveAllUfcs();
		ScommHResult GetUfc(UInt16 name, out IUnitFunctionConfig ufc);
		ScommHResult GetUfcs(out Dictionary<UInt16, IUnitFunctionConfig> ufcs);

		#endregion

		#region ECU Interface

		/// <summary>
		/// ECUs are keyed by their Byte address, as RemoveEcu, GetEcu and the GetEcus dictionary
		/// show; the updated flag is marked for one-byte U1 marshalling.
		/// </summary>
		ScommHResult AddEcu(Byte address, String ecuName, String ecuFamily, uint configChecksum, String cplNo, [MarshalAs(UnmanagedType.U1)] bool updated, out IEcu ecu);
		ScommHResult RemoveEcu(Byte address);
		ScommHResult RemoveAllEcus();
		ScommHResult GetEcu(Byte address, out IEcu ecu);
		ScommHResult GetEcus(out Dictionary<Byte, IEcu> ecus);

		#endregion

		#region Calibration Interface

		/// <summary>
		/// FPC and RPC entries are keyed by UInt16 names, XPC entries by String names; each Add
		/// takes the value as a string plus an updated flag.
		/// </summary>
		ScommHResult AddFpc(UInt16 name, String value, [MarshalAs(UnmanagedType.U1)] bool updated);
		ScommHResult RemoveFpc(UInt16 name);
		ScommHResult RemoveAllFpcs();
		ScommHResult GetFpc(UInt16 name, out IFixedParameter fpc);
		ScommHResult GetFpcs(out Dictionary<UInt16, IFixedParameter> fpcs);

		/// <summary>
		/// The Ex getters return IFixedParameterEx, which adds HasFpcValue and HasRpcValue to
		/// IFixedParameter.
		/// </summary>
		ScommHResult GetFpcEx(UInt16 name, out IFixedParameterEx fpc);
		ScommHResult GetFpcsEx(out Dictionary<UInt16, IFixedParameterEx> fpcs);
		ScommHResult AddRpc(UInt16 name, String value, [MarshalAs(UnmanagedType.U1)] bool updated);
		ScommHResult RemoveRpc(UInt16 name);
		ScommHResult RemoveAllRpcs();
		ScommHResult AddXpc(String name, String value, [MarshalAs(UnmanagedType.U1)] bool updated);
		ScommHResult RemoveXpc(String name);
		ScommHResult RemoveAllXpcs();
		ScommHResult GetXpc(String name, out IExtendedParameter xpc);
		ScommHResult GetXpcs(out Dictionary<string, IExtendedParameter> xpcs);

		#endregion

		#region Cable List Interface

		ScommHResult AddCableList(String cablelistName);
		ScommHResult RemoveCableList(String cablelistName);
		ScommHResult RemoveAllCableLists();
		ScommHResult GetCableList(String cablelistName, out string cablelist);
		ScommHResult GetCableLists(out String[] cablelists);

		#endregion

		#region Version Interface

		/// <summary>
		/// The eleven parameters match ICVersion's properties one for one, and usbKey through date
		/// match ICFingerPrint apart from RunningNo.
		/// </summary>
		ScommHResult AddVersion(
			UInt16 versionNo,
			UInt32 usbKey,
			Byte applicationId,
			UInt16 applicationVersion,
			String operId,
			String date,
			UInt16 type,
			UInt16 id,
			String oldValue,
			String newValue,
			String affectedEcus);

		ScommHResult RemoveVersion(UInt16 versionNo);

		ScommHResult RemoveAllVersions();

		ScommHResult GetVersion(UInt16 versionNo, out ICVersion version);

		ScommHResult GetVersions(out Dictionary<UInt16, ICVersion> versions);

		#endregion

		#region Reconfiguration
		ScommHResult GetReconfigurations(
			out Dictionary<String, ICReconfig> reconfigs,
			out Dictionary<String, String> info,
			String @params);

		ScommHResult GetReconfigurations(
			out Dictionary<String, ICReconfig> reconfigs,
			out Dictionary<String, String> info);

		/// <summary>
		/// ICReconfig exposes a settable Value; the outcome details come back through info.
		/// </summary>
		ScommHResult PerformReconfiguration(ICReconfig reconfig, out Dictionary<String, String> info);

		ScommHResult GetDiagnoseNodes(out Dictionary<String, ICServerInfo> servers);
		ScommHResult GetEolNodes(out Dictionary<String, ICServerInfo> servers);

		#endregion
		ScommHResult GetLatestVersion(out ICVersion version);

		/// <summary>
		/// sops is passed by ref, so the call may replace the caller's reference.
		/// </summary>
		ScommHResult ReplaceEcuBlock(byte address, ref Smapi.Sops.ICSops sops);
            
            #region Runtime Data Interface

            /// <summary>
            /// Runtime data entries are keyed by String name and, like AddXpc, take a value string
            /// and an updated flag.
            /// </summary>
            ScommHResult AddRtd(String name, String value, [MarshalAs(UnmanagedType.U1)] bool updated);
            ScommHResult RemoveRtd(String name);
            ScommHResult RemoveAllRtds();
            ScommHResult GetRtd(String name, out IRuntimeDatum rtd);
            ScommHResult GetRtds(out Dictionary<String, IRuntimeDatum> rtds);

            #endregion

      }
}
