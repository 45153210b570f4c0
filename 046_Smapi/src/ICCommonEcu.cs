#define SCOMM_TRACE

using System;
using System.Runtime.InteropServices;

using Smapi.Errors;
using Smapi.Utils;

namespace Smapi
{
	/// <summary>
	/// General definitions and common enumerations.
	/// </summary>
	/// <remarks>
	/// Mainly the types defined will be used by many interface classes.
	/// </remarks>
	public interface ICCommonEcu : ICDefaultEcu
	{
		/// <summary>
		/// Write properties modes.
		/// </summary>
		public struct WritePropertiesMode
		{
			/// <summary>
			/// End of line mode.
			/// </summary>
			public static string EOL
			{
				// These are the exact mode strings passed to WriteProperties; they are case
				// sensitive as written.
				get	{ return("EOL");	}
			}

			/// <summary>
			/// Spare part mode.
			/// </summary>
			public static string SparePart
			{
				get	{ return("SPAREPART");	}
			}
		}


		/// <summary>
		/// Represents the values returned when reading the server executing mode.
		/// </summary>
		public enum ServerExecutingMode
		{
			/// <summary>
			/// Values as returned by GetServerExecutingMode; 0 has no name here, so a cast from an
			/// unexpected value gives an unnamed enum value.
			/// </summary>
			NoBootLoader		= 3,
			MainApplication		= 2,
			MainBootLoader		= 1,
		}

		/// <summary>
		/// Represents the values returned when reading the server state.
		/// </summary>
		public enum ServerStateValue
		{
			/// <summary>
			/// Undefined (-1) is kept separate from Inactive (0) for the case where no state could
			/// be read.
			/// </summary>
			Active		=  1,
			Inactive	=  0,
			Undefined	= -1			
		}

		string FamilyName
		{
			get;
		}

		string EcuName
		{
			get;
		}

		string XmlVersion
		{
			get;
		}

		string EcuFileName
		{
			get;
		}

		string KeyFileName
		{
			get;
		}

		/// <summary>
		/// Kept for older callers; GetServerState returns the same information as a typed
		/// ServerStateValue.
		/// </summary>
		[Obsolete]
		int ServerState
		{
			get;
		}

		/// <summary>
		/// This function retrieves the server state.
		/// </summary>
		/// <param name="state">
		/// The server state.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GetServerState(out ServerStateValue state);

		/// <summary>
		/// This function enables the specified session.
		/// </summary>
		/// <param name="session">
		/// New session name.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult SetSession(System.String session);

		/// <summary>
		/// This function starts the call routine in the functional call-map according
		/// to the specified access mode.
		/// </summary>
		/// <param name="accessMode">
		/// Access mode name.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult SecurityAccess(System.String accessMode);

		/// <summary>
		/// This function enables a new session and a new access mode.
		/// </summary>
		/// <param name="session">
		/// New session name.
		/// </param>
		/// <param name="accessMode">
		/// New access mode.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult Login(System.String session, System.String accessMode);
	

		/// <summary>
		/// This function writes the fingerprint for the active session and active access mode.
		/// </summary>
		/// <param name="fingerPrintType">
		/// Fingerprint type name 
		/// (enumeration type fingerPrint.resetType.temporaryFingerPrint used).
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult WriteFingerPrint(System.String fingerPrintType);


		/// <summary>
		/// This function reads the fingerprint data for the active session and active access mode.
		/// </summary>
		/// <param name="fingerPrintType">
		/// Reset type name 
		/// (enumeration type fingerPrint.resetType.flexibleFingerPrint used).
		/// </param>
		/// <param name="returnBlock">
		/// Returns ICUserDataBlock with components 
		/// (enumeration type fingerPrint.paramNames used).
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadFingerPrint(System.String fingerPrintType, out Smapi.Types.ICUserDataBlock returnBlock);


		/// <summary>
		/// This function reads the fingerprint data without logging in.
		/// </summary>
		/// <remarks>
		/// Clause 7.1.1 in [4] describes this function
		/// </remarks>
		/// <param name="usbKeyNumber">
		/// Integer identifying the USB key. Range: 0 - 2^19-1 (0x7FFFF)
		/// </param>
		/// <param name="application">
		/// Byte flag(1) representing the application application. 
		/// e.g.	OFF			= 0x00, 
		///			Normal		= 0x01,
		///			Adjustment	= 0x02,
		///			Special		= 0x03
		/// </param>
		/// <param name="applicationVersion">
		/// Software version of the application adjusting the ECU. 
		/// This string is provided from the application.
		/// </param>
		/// <param name="reserved">
		/// Reserved for future use. This string is provided from the application
		/// even though it is not currently used by the application-
		/// </param>
		/// <param name="programmingDate">
		/// Date and time of the programming.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult CreateFingerPrintData(out uint usbKeyNumber, out byte application, out ushort applicationVersion,
			out string reserved, out string programmingDate);


		/// <summary>
		/// This function executes the specified reset function.
		/// </summary>
		/// <param name="resetType">
		/// Reset type name.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ResetECU(System.String resetType);


		/// <summary>
		/// Read the standard operation parameter structure (SOPS) [1] from the physical device.
		/// </summary>
		/// <param name="sops">
		/// SOPS in an ICSOPS object.
		/// </param>
		/// <returns>
		///	ScommHResult.
		/// </returns>
		ScommHResult ReadSOPSData(ref Sops.ICSops sops);


		/// <summary>
		/// Read the standard operation parameter structure (SOPS) [1] from the physical device.
		/// </summary>
		/// <param name="sops">
		/// SOPS in an ICSops object.
		/// </param>
		/// <param name="onlySopsHead">
		/// If true, limit the reading to the SOPS header.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		ScommHResult ReadSOPSData(ref Sops.ICSops sops, [MarshalAs(UnmanagedType.U1)] bool onlySopsHead);


		/// <summary>
		/// Write the standard operation parameter structure (SOPS) [1] in the physical device.
		/// </summary>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		ScommHResult WriteSOPSData(Sops.ICSops sops);

		/// <summary>
		/// This function calls the erase routine
		/// </summary>
		/// <returns>
		/// The function returns the HResult
		/// </returns>
		ScommHResult EraseSOPSData();


		/// <summary>
		/// Get properties from the physical device - info path is loaded.
		/// </summary>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block in a ICUserDataBlock.
		/// </param>
		/// <param name="params">
		/// Special routines parameters.
		/// </param>
		/// <param name="dbPath">
		/// Database path, overrides the database path.
		/// </param>
		/// <returns>
		///		HResult.
		/// </returns>
		ScommHResult GetProperties(ref Sops.ICSops sops, out Smapi.Types.ICUserDataBlock infoBlock,
			System.String @params, System.String dbPath);


		/// <summary>
		/// Get properties from the physical device but info path is not loaded.
		/// </summary>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block in a ICUserDataBlock.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		ScommHResult GetProperties(ref Sops.ICSops sops, out Smapi.Types.ICUserDataBlock infoBlock);


		/// <summary>
		///  Read ECU properties and compares with sops (UUBF1623).
		/// </summary>
		/// <remarks>
		/// Includes ReadSomething, PSMGetProperties, GetProperties, AdjustProperties. SOPS calls.
		/// </remarks>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <param name="infoBlock">
		/// Info block in a ICUserDataBlock.
		/// </param>
		/// <param name="params">
		/// Special routines parameters.
		/// </param>
		/// <param name="dbPath">
		/// Database path, oveerides the database path.
		/// </param>
		/// <returns>
		///		ScommHResult.
		/// </returns>
		ScommHResult ReadProperties(
			ref Sops.ICSops sops,
			out Smapi.Types.ICUserDataBlock infoBlock,
			System.String @params,
			System.String dbPath
		);


		/// <summary>
		///  Read ECU properties (UUBF1623) and compares with sops.
		/// </summary>
		/// <remarks>
		/// Includes ReadSomething, PSMGetProperties, GetProperties, AdjustProperties.
		/// SOPS calls. Database path specified in the database.xml file or as a parameter.
		/// </remarks>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <param name="infoBlock">
		/// Info block in a ICUserDataBlock.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadProperties(ref Sops.ICSops sops,
			out Smapi.Types.ICUserDataBlock infoBlock);


		/// <summary>
		/// Compare infoDB database with sops.
		/// </summary>
		/// <remarks>
		/// Input parameters are updated in sops.
		/// </remarks>
		/// <param name="sops">
		/// SOPS in a ICSops object.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block for SOPS.
		/// </param>
		/// <param name="params">
		/// Special routines parameters.
		/// </param>
		/// <param name="dbPath">
		/// Database path, overrides the database path.
		/// </param>
		/// <returns>
		///		ScommHResult.
		/// </returns>
		ScommHResult AdjustProperties(ref Sops.ICSops sops, out Smapi.Types.ICUserDataBlock infoBlock,
			System.String @params, System.String dbPath);


		/// <summary>
		/// Compare database with sops.
		/// </summary>
		/// <remarks>
		/// Input parameters are updated in sops. Database path provided in database.xml
		/// or as a parameter.
		/// </remarks>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block in a ICUserDataBlock.
		/// </param>
		/// <returns>
		///		ScommHResult.
		/// </returns>
		ScommHResult AdjustProperties(ref Sops.ICSops sops, out Smapi.Types.ICUserDataBlock infoBlock);


		/// <summary>
		/// Write properties for ECU (UUBF48F2), must login in application mode.
		/// </summary>
		/// <remarks>
		/// Includes WriteProperties, ReadProperties and GetProperties and UpdateProperies calls.
		/// </remarks>
		/// <param name="sops">
		/// An ICSOPS, SOPS structure.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block in a ICUserDataBlock.
		/// </param>
		/// <param name="mode">
		/// Write properties mode (EOL or spare part).
		/// </param>
		/// <param name="params">
		/// Special routines parameters.
		/// </param>
		/// <param name="dbPath">
		/// Database path, overrides the database path.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		ScommHResult WriteProperties(ref Sops.ICSops sops,
			out Smapi.Types.ICUserDataBlock infoBlock, System.String mode,
			System.String @params, System.String dbPath);


		/// <summary>
		/// Write properties for ECU (UUBF48F2), must login in application mode.
		/// </summary>
		/// <remarks>
		/// Includes WriteProperties, ReadProperties and GetProperties calls.
		/// </remarks>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block in a ICUserDataBlock.
		/// Database path specified in database.xml or as a parameter.
		/// </param>
		/// <param name="mode">
		/// Write properties mode (EOL or spare part).
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		ScommHResult WriteProperties(ref Sops.ICSops sops,
			out Smapi.Types.ICUserDataBlock infoBlock, System.String mode);



		/// <summary>
		/// This function executes a generic property service machine execution
		/// </summary>
		/// <remarks>
		/// For the time being the function executes PSM execution with four
		/// different formats on the PSM files
		/// </remarks>
		/// <param name="sops">
		/// SOPS in a ICSOPS object.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block in a ICUserDataBlock.
		/// </param>
		/// <param name="filename">
		/// PSM filename.
		/// </param>
		/// <param name="params">
		/// Special routines parameters.
		/// </param>
		/// <param name="dbPath">
		/// Database path, overrides the database path.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GenericPSM(ref Sops.ICSops sops,
			out Smapi.Types.ICUserDataBlock infoBlock,
			System.String filename, System.String @params,
			System.String dbPath);


		/// <summary>
		/// This function executes a generic property service machine execution.
		/// For the time being the function executes PSM execution with four
		/// different formats on the PSM files.
		/// </summary>
		/// <param name="sops">
		/// SOPS in a ICSops object.
		/// </param>
		/// <param name="infoBlock">
		/// Info data block in a ICUserDataBlock.
		/// </param>
		/// <param name="filename">
		/// PSM filename.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		ScommHResult GenericPSM(ref Sops.ICSops sops,
			out Smapi.Types.ICUserDataBlock infoBlock,
			System.String filename);


		/// <summary>
		/// Sets whether a trace file will be created or not.
		/// When a trace file is created a file named Calibration.dll.log is created
		/// in the directory of the executable.
		/// </summary>
		/// <param name="active">
		/// Boolean - true: active trace
		///			  false: no trace
		/// </param>
		void SetTraceFunc([MarshalAs(UnmanagedType.U1)] bool active);


		/// <summary>
		/// This function presents the trace file.
		/// </summary>
		/// <returns>
		/// String containing the content of the SCOMM_APP trace file.
		/// </returns>
		System.String GetTrace();

		/// <summary>
		/// This function reads an input or output.
		/// </summary>
		/// <param name="IO">
		/// An ICUserData structure that is filled with the result
		/// of the reading.
		/// The name must be set to the name of the interface to read.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult ReadIO(ref Smapi.Types.ICUserData IO);

		/// <summary>
		/// This function reads all the inputs and/or outputs in a list.
		/// </summary>
		/// <param name="IOList">
		/// An ICUserDataBlock structure that is filled with the results
		/// of the reading.
		/// The name and type must be set to the name and type of the list to read.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult ReadIOList(ref Smapi.Types.ICUserDataBlock IOList);

		/// <summary>
		/// This function controls an IO, i.e. writes data to that IO.
		/// </summary>
		/// <param name="IO">
		/// An ICUserDataBlock structure that contains the result of a previous read of the IO
		/// and that may be altered before it is sent to this function.
		/// The name must be set to the name of the interface to read.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult ControlIO(Smapi.Types.ICUserData IO);

		/// <summary>
		/// This function controls the IOs in a list, i.e. writes data to those IOs.
		/// </summary>
		/// <param name="IOList">
		/// An ICUserDataBlock structure that contains the result of a previous read of the IO:s in the IO list.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult ControlIOList(Smapi.Types.ICUserDataBlock IOList);

		/// <summary>
		/// This function sets an IO to its ECU initial status, i.e. the status
		/// that the IO had when the sessions was opened.
		/// </summary>
		/// <param name="IO">
		/// An ICUserDataBlock structure that contains the result of a previous read of the IO.
		/// The name must be set to the name of the interface to read.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult ResetIO(Smapi.Types.ICUserData IO);

		/// <summary>
		/// This function resets all IO in the ECU, i.e. sets all to the ECU initial state.
		/// </summary>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult ResetAllIO();

		/// <summary>
		/// This function retrieves the names of all input or all output objects
		/// belonging to an IO name. 
		/// </summary>
		/// <param name="IOName">
		/// IO name.
		/// </param>
		/// <param name="IO">
		/// An ICUserData structure that may contain additional information about the IO.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetIO(System.String IOName, out Smapi.Types.ICUserData IO);

		/// <summary>
		/// This function retrieves information about an IO list, for
		/// example which and how many IOs is present.
		/// </summary>
		/// <param name="IOListName">
		/// User defined IO-list name.
		/// </param>
		/// <param name="IOList">
		/// An ICUserDataBlock structure that may contain additional information about the IOs in the list.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetIOList(System.String IOListName, out Smapi.Types.ICUserDataBlock IOList);

		/// <summary>
		/// This function retrieves all IO in IOList from memory (ImportID.xml) for which
		/// name is unknown. No communication is performed.
		/// </summary>
		/// <param name="IOList">
		/// An ICUserDataBlock structure that may contain additional information about the IOs in the list.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetAllIO(out Smapi.Types.ICUserDataBlock IOList);

		/// <summary>
		/// This function updates the information about an IO, i.e. the specified minimum
		/// limit and the specified maximum limit. The new limits
		/// are valid and can be used for the IO throughout the session.
		/// </summary>
		/// <param name="IO">
		/// The IO object containing the new information.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult UpdateIO(Smapi.Types.ICUserData IO);


		/// <summary>
		/// This function updates the information about the IOs in an IO list.
		/// </summary>
		/// <param name="IOList">
		/// The IO list object containing the new information.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult UpdateIOList(Smapi.Types.ICUserDataBlock IOList);

		/// <summary>
		/// This function reads the type of an IO object.
		/// </summary>
		/// <param name="IO">
		/// An ICUserData object containing information about the IO.
		/// </param>
		/// <param name="IOType">
		/// The IO type as a string.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetIOType(Smapi.Types.ICUserData IO, out System.String IOType);

		/// <summary>
		/// This function reads the pin number belonging to a specified IO.
		/// </summary>
		/// <param name="IO">
		/// An ICUserData object containing information about the IO.
		/// </param>
		/// <param name="pinNumber">
		/// Return parameter - A string corresponding to the highlighted values.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetIOPinNumber(Smapi.Types.ICUserData IO, out System.String pinNumber);



		/// <summary>
		/// This function reads a value operation name.
		/// </summary>
		/// <param name="value">
		/// ICUsertData object containing information about the value and that can be filled
		/// by the ReadValue function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadValue(ref Smapi.Types.ICUserData value);


		/// <summary>
		/// This function reads all value operations that belong to a value operation list.
		/// </summary>
		/// <param name="valueList">
		/// ICUsertDataList object containing information about the value list and that can be filled
		/// by the ReadValueList function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadValueList(ref Smapi.Types.ICUserDataBlock valueList);


		/// <summary>
		/// This function writes a value operation.
		/// </summary>
		/// <param name="value">
		/// ICUsertData object containing information about the value and that can be altered
		/// by the IsEnumeratedValue, IsPhysicalValue and SetSelectedValue functions.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult WriteValue(Smapi.Types.ICUserData value);


		/// <summary>
		/// This function retrieves the names of a value operation.
		/// </summary>
		/// <param name="valueName">
		/// Name of the value operation.
		/// </param>
		/// <param name="value">
		/// ICUsertData object containing information about the value.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GetValue(System.String valueName, out Smapi.Types.ICUserData value);


		/// <summary>
		/// This function retrieves the names of the value operations in a list.
		/// </summary>
		/// <param name="valueListName">
		/// Value list name.
		/// </param>
		/// <param name="valueList">
		/// ICUsertDataBlock object containing information about the value list.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GetValueList(System.String valueListName, out Smapi.Types.ICUserDataBlock valueList);


		/// <summary>
		/// This function retrieves the names of all value objects.
		/// </summary>
		/// <param name="valueList">
		/// ICUsertDataBlock object containing information about the value list.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GetAllValues(out Smapi.Types.ICUserDataBlock valueList);

		/// <summary>
		/// This function retrieves information about all active and stored DTCs.
		/// </summary>
		/// <param name="dtcList">
		/// DTC list containing information about the trouble codes.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadAllDTCs(out Collections.DtcArrayList dtcList);

		/// <summary>
		/// This function retrieves specific information about a DTC object.
		/// </summary>
		/// <param name="faultCode">
		/// The fault code for the trouble code to read.
		/// </param>
		/// <param name="dtc">
		/// DTC object containing information about the DTC.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadDTC(System.UInt32 faultCode, out Smapi.Types.ICDtc dtc);

		/// <summary>
		/// This function retrieves specific information about a DTC freeze frame object.
		/// </summary>
		/// <param name="faultCode">
		/// The fault code for the trouble code to read.
		/// </param>
		/// <param name="paramList">
		/// DTC freeze frame list containing information about the engine/environment
		/// data when the specific trouble code occurred.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadFreezeFrames(System.UInt32 faultCode, out Smapi.Types.ICUserDataBlock paramList);


		/// <summary>
		/// This function retrieves the supported DTC status bits.
		/// </summary>
		/// <param name="statusBits">
		/// All supported status bits in one four byte integer.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadSupportedDTCStatusBits(out System.UInt32 statusBits);

		/// <summary>
		/// This function enables or disables updating of DTC status due to ECU event
		/// when all servers are OFF.
		/// </summary>
		/// <param name="status">
		/// Enabled or disabled.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult WriteDTCSettingMode(System.Byte status);

		/// <summary>
		/// This function retrieves all stored DECs from an ECU.
		/// </summary>
		/// <param name="dtcList">
		/// DEC list containing information about the DECs.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadStoredDECs(out Collections.DtcArrayList dtcList);

		/// <summary>
		/// This function retrieves a stored DEC from an ECU.
		/// </summary>
		/// <param name="faultCode">
		/// The fault code for the DEC to read.
		/// </param>
		/// <param name="dtc">
		/// DTC object containing information about the DEC.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadStoredDEC(System.UInt32 faultCode, out Smapi.Types.ICDtc dtc);


		/// <summary>
		/// This function retrieves all active and stored DECs from an ECU.
		/// </summary>
		/// <param name="dtcList">
		/// DEC list containing information about the DECs.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadAllDECs(out Collections.DtcArrayList dtcList);


		/// <summary>
		/// This function retrieves specific information about a DEC object.
		/// </summary>
		/// <param name="faultCode">
		/// The fault code for the DEC to read.
		/// </param>
		/// <param name="dtc">
		/// DTC object containing information about the DEC.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadDEC(System.UInt32 faultCode, out Smapi.Types.ICDtc dtc);


		/// <summary>
		/// This function retrieves specific information about a DEC freeze frame object.
		/// </summary>
		/// <param name="faultCode">
		/// The fault code for the DEC to read.
		/// </param>
		/// <param name="paramList">
		/// DEC freeze frame list containing information about the engine/environment
		/// data when the specific DEC occurred.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadDECFreezeFrames(System.UInt32 faultCode,
			out Smapi.Types.ICUserDataBlock paramList);


		/// <summary>
		/// This function retrieves the supported DEC status bits.
		/// </summary>
		/// <param name="statusBits">
		/// All supported status bits in one four byte integer.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadSupportedDECStatusBits(out System.UInt32 statusBits);


		/// <summary>
		/// This function performs a calibration function.
		/// </summary>
		/// <param name="functionName">
		/// Calibration function name.
		/// </param>
		/// <param name="parameters">
		/// Parameters.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult Calibrate(System.String functionName, System.String parameters, out System.String result);

        /// <summary>
        /// This function performs a calibration function.
        /// </summary>
        /// <param name="functionName">
        /// Calibration function name.
        /// </param>
        /// <param name="parameters">
        /// Parameters.
        /// </param>
        /// <returns>
        /// ScommHResult.
        /// </returns>
        ScommHResult Calibrate(System.String functionName, System.String parameters);

		/// <summary>
		/// This function performs a clear function.
		/// </summary>
		/// <param name="functionName">
		/// Clear function name.
		/// </param>
		/// <param name="parameters">
		/// Parameters.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult Clear(System.String functionName, System.String parameters, out System.String result);

        /// <summary>
        /// This function performs a clear function.
        /// </summary>
        /// <param name="functionName">
        /// Clear function name.
        /// </param>
        /// <param name="parameters">
        /// Parameters.
        /// </param>
        /// <returns>
        /// ScommHResult.
        /// </returns>
        ScommHResult Clear(System.String functionName, System.String parameters);

		/// <summary>
		/// This function performs a write mode function.
		/// </summary>
		/// <param name="functionName">
		/// Write mode function name.
		/// </param>
		/// <param name="parameters">
		/// Parameters.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult WriteMode(System.String functionName, System.String parameters, out System.String result);


        /// <summary>
        /// This function performs a write mode function.
        /// </summary> 
        /// <param name="functionName">
        /// Write mode function name.
        /// </param>
        /// <param name="parameters">
        /// Parameters.
        /// </param>
        /// <returns>
        /// ScommHResult.
        /// </returns>
        ScommHResult WriteMode(System.String functionName, System.String parameters);

		/// <summary>
		/// This function performs a test function.
		/// </summary>
		/// <param name="functionName">
		/// Test function name.
		/// </param>
		/// <param name="parameters">
		/// Parameters.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult Test(System.String functionName, System.String parameters, out System.String result);


		/// <summary>
		/// This function performs a read mode function.
		/// </summary>
		/// <param name="functionName">
		/// Read mode function name.
		/// </param>
		/// <param name="parameters">
		/// Parameters.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadMode(System.String functionName, System.String parameters, out System.String result);

		/// <summary>
		/// This function performs a read progress function.
		/// </summary>
		/// <param name="functionName">
		/// Read progress function name.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <param name="parameters">
		/// Parameters.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadProgress(System.String functionName, out System.String result,
			System.String parameters);


		/// <summary>
		/// This function performs a read progress function.
		/// </summary>
		/// <param name="functionName">
		/// Read progress function name.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadProgress(System.String functionName, out System.String result);

		/// <summary>
		/// This function performs a read result function.
		/// </summary>
		/// <param name="functionName">
		/// Read result function name.
		/// </param>
		/// <param name="parameters">
		/// Parameters.
		/// </param>
		/// <param name="result">
		/// Return from execute function.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadResult(System.String functionName, System.String parameters, out System.String result);

		/// <summary>
		/// This function aborts a function call-map currently executing.
		/// </summary>
		/// <param name="functionName">
		/// Abort function name.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult Abort(System.String functionName);

		/// <summary>
		/// This function retrieves a routine name.
		/// </summary>
		/// <param name="functionName">
		/// Function name.
		/// </param>
		/// <param name="inData">
		/// ICUsertData object containing information about the value and that can be altered
		/// by the IsEnumeratedValue, IsPhysicalValue and SetSelectedValue functions.
		/// </param>
		/// <param name="result">
		/// Returned data from the ECU.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult PerformRoutine(System.String functionName, Smapi.Types.ICUserDataBlock inData,
			out Smapi.Types.ICUserDataBlock result);


		/// <summary>
		/// This function retrieves the information about last error occurring in function call-map execution.
		/// </summary>
		/// <value>
		/// The error string about last error occurring in function call-map execution.
		/// </value>
		System.String LastErrorStringInFunction
		{
			get;
		}


		/// <summary>
		/// Information about the last error occurring in function call-map execution.
		/// </summary>
		/// <value>
		/// The integer error code for the last error occurring in the execution.
		/// </value>
		int LastErrorInFunction
		{
			get;
		}


		/// <summary>
		/// This function retrieves the information about last result in function call-map execution.
		/// </summary>
		/// <value>
		/// The result string about last result in function call-map execution.
		/// </value>
		System.String LastResultInFunction
		{
			get;
		}


		/// <summary>
		/// Return all the sessions.
		/// </summary>
		/// <value>
		/// An array of all the possible session names.
		/// </value>
		System.String[] AllSessions
		{
			get;
		}


		/// <summary>
		/// Return all the access modes.
		/// </summary>
		/// <param name="session">
		/// Name of session.
		/// </param>
		/// <returns>
		/// String array containing all the possible access mode names.
		/// </returns>
		System.String[] GetAllAccessModes(System.String session);


		/// <summary>
		/// Return a list of all the fingerprints.
		/// </summary>
		/// <value>
		/// String array containing all the possible fingerprint information names.
		/// </value>
		System.String[] AllFingerPrints
		{
			get;
		}


		/// <summary>
		/// Return all the ECU reset types.
		/// </summary>
		/// <value>
		/// An array of all the possible ECU reset types.
		/// </value>
		System.String[] AllECUResetTypes
		{
			get;
		}


		/// <summary>
		/// This function retrieves the names of all IOs.
		/// </summary>
		/// <value>
		/// String array containing all the possible IO names.
		/// </value>
		System.String[] AllIONames
		{
			get;
		}


		/// <summary>
		/// This function retrieves the names of all the IO lists.
		/// </summary>
		/// <value>
		/// String array containing all the possible IO list names.
		/// </value>
		System.String[] AllIOListNames
		{
			get;
		}


		/// <summary>
		/// This function retrieves the names of all IOs in an IO list (Input or Output).
		/// </summary>
		/// <returns>
		/// String array of all IO names.
		/// </returns>
		/// <param name="listName">
		/// IO list name.
		/// </param>
		System.String[] GetAllNamesInIOList(System.String listName);


		/// <summary>
		/// This function retrieves the names of all IO functions.
		/// </summary>
		/// <param name="IOName">
		/// IO name.
		/// </param>
		/// <returns>
		/// String array containing all the IO functions (Function).
		/// </returns>
		System.String[] GetIOFunctions(System.String IOName);


		/// <summary>
		/// This function retrieves the names of all IO functions related to an IO name.
		/// </summary>
		/// <param name="IO">
		/// An ICUserData object containing information about the IO.
		/// </param>
		/// <returns>
		/// String array containing all the IO Functions (Function).
		/// </returns>
		System.String[] GetIOFunctions(Smapi.Types.ICUserData IO);


		/// <summary>
		/// This function retrieves the names of all the values.
		/// </summary>
		/// <value>
		/// String array containing all the possible value names.
		/// </value>
		System.String[] AllValueNames
		{
			get;
		}


		/// <summary>
		/// This function retrieves the names of all the value lists.
		/// </summary>
		/// <value>
		/// String array containing all the possible value list names.
		/// </value>
		System.String[] AllValueListNames
		{
			get;
		}


		/// <summary>
		/// This function retrieves the names of all value operations in a value list.
		/// </summary>
		/// <param name="listName">
		/// Value list name.
		/// </param>
		/// <returns>
		/// String array of all value operation names.
		/// </returns>
		System.String[] GetAllNamesInValueList(System.String listName);


		/// <summary>
		/// This function retrieves the names of all value functions.
		/// </summary>
		/// <param name="valueName">
		/// Value name.
		/// </param>
		/// <returns>
		/// String array containing all the values (Functions).
		/// </returns>
		System.String[] GetValueFunctions(System.String valueName);


		/// <summary>
		/// This function retrieves the names of all value functions related to an value name.
		/// </summary>
		/// <param name="value">
		/// An ICUserData object containing information about the value.
		/// </param>
		/// <returns>
		/// String array containing all the value functions.
		/// </returns>
		System.String[] GetValueFunctions(Smapi.Types.ICUserData value);

		/// <summary>
		/// This function reads all ECU statistics in the opened session (from base class).
		/// </summary>
		/// <returns>
		/// HRESULT.
		/// </returns>
		ScommHResult ReadStatistics();

		/// <summary>
		/// This function retrieves requested a duty cycle variable
		/// </summary>
		/// <param name="uniqueId">
		/// Unique id of the duty cycle variable.
		/// </param>
		/// <param name="variable">
		/// ICDtcValue object containing information about a duty cycle variable.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GetDutyCycleVariable(System.String uniqueId, out Smapi.Types.ICDutyCycleVariable variable );

		/// <summary>
		/// This function supports a total erase of the execute memory of the device
		/// under test. If the boot should be empty the function WriteApplicationFingerprint
		/// should be called to make the boot enter the boot loader state. 
		/// </summary>
		/// <returns>
		/// HResult.
		/// </returns>
		[Obsolete]
		ScommHResult EraseFlash();


		/// <summary>
		/// This function supports login to the boot in a flash programming session.
		/// </summary>
		/// <param name="session">
		/// Session byte.
		/// </param>
		/// <param name="accessMode">
		/// Access mode byte.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		[Obsolete]
		ScommHResult FlashLogin(System.Byte session, System.Byte accessMode);

		/// <summary>
		/// This function supports login to the boot in a flash programming session.
		/// The keys used in the security access to the boot.
		/// </summary>
		/// <param name="keys">
		/// Keys to be used in session.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		[Obsolete]
		ScommHResult FlashSecurityAccess(System.Byte[] keys);


		/// <summary>
		/// This function supports login to the boot in a flash programming session.
		/// The seeds are requested from the boot for later calculation of keys.
		/// </summary>
		/// <param name="seeds">
		/// Seed array.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		[Obsolete]
		ScommHResult FlashSecurityAccess(out System.Byte[] seeds);



		/// <summary>
		/// This function downloads data to an address in the device under test.
		/// It requests a download to an address specified by the calling function.
		/// The byte array holding the data to be downloaded and the length of the byte
		/// array is also specified. SCOMM_APP keeps track of how many data has been
		/// downloaded ans stops downloading when the length of the byte array is reached.
		/// </summary>
		/// <param name="address">
		/// Address where data should be stored.
		/// </param>
		/// <param name="data">
		/// Raw data to be downloaded.
		/// </param>
		/// <returns>
		///		HRESULT.
		/// </returns>
		[Obsolete]
		ScommHResult DownloadAndProgram(System.UInt32 address, System.Byte[] data);



		/// <summary>
		/// This function writes a dummy fingerprint not necessary valid to make the 
		/// boot enter the boot loader state if the flash memory of the execute area of the
		/// flash memory is empty. This is typically needed when programming from scratch.
		/// </summary>
		/// <returns>
		/// HResult.
		/// </returns>
		[Obsolete]
		ScommHResult SwitchAddress();


		/// <summary>
		/// Retrieve the fingerprint written into the device under test.
		/// </summary>
		/// <param name="fingerPrintMap">
		/// The parameters are described with symbol names and
		/// and the corresponding values.
		/// </param>
		/// <returns>
		///		HResult.
		/// </returns>
		[Obsolete]
		ScommHResult GetFlashFingerprint(out System.Collections.Generic.Dictionary<System.UInt16, System.String> fingerPrintMap);

		/// <summary>
		/// This function writes the values in value list to the ECU.
		/// </summary>
		/// <param name="valueList">
		/// valueList containing information about the value list.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult WriteValueList(Smapi.Types.ICUserDataBlock valueList);


		/// <summary>
		/// This function updates the information about a value, i.e. the specified minimum
		/// limit and the specified maximum limit. The new limits
		/// are valid and can be used for the value throughout the session.
		/// </summary>
		/// <param name="value">
		/// The value object containing the new information.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult UpdateValue(Smapi.Types.ICUserData value);


		/// <summary>
		/// This function updates the information about the values in an value list.
		/// </summary>
		/// <param name="valueList">
		/// The value list object containing the new information.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult UpdateValueList(Smapi.Types.ICUserDataBlock valueList);


		/// <summary>
		/// This function gets information about an IO.
		/// </summary>
		/// <param name="name">
		/// The IO name.
		/// </param>
		/// <param name="IOInfo">
		/// The specific IO info.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetIOInfo(System.String name, out System.Collections.Generic.Dictionary<System.String, System.String> IOInfo);


		/// <summary>
		/// This function gets information about an IO.
		/// </summary>
		/// <param name="IO">
		/// The IO object.
		/// </param>
		/// <param name="IOInfo">
		/// The specific IO info.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetIOInfo(Smapi.Types.ICUserData IO,
			out System.Collections.Generic.Dictionary<System.String, System.String> IOInfo);


		/// <summary>
		/// This function gets information about a value.
		/// </summary>
		/// <param name="name">
		/// The value name.
		/// </param>
		/// <param name="valueInfo">
		/// The specific value info.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetValueInfo(System.String name, out System.Collections.Generic.Dictionary<System.String, System.String> valueInfo);

		/// <summary>
		/// This function gets information about a value.
		/// </summary>
		/// <param name="value">
		/// The value object.
		/// </param>
		/// <param name="valueInfo">
		/// The specific value info.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GetValueInfo(Smapi.Types.ICUserData value,
			out System.Collections.Generic.Dictionary<System.String, System.String> valueInfo);


		/// <summary>
		/// This function defines a dynamic Id consisting of several other Id's.
		/// </summary>
		/// <param name="id">
		/// Id to be defined.
		/// </param>
		/// <param name="parameters">
		/// List of Id:s to use in the definition of the dynamic Id.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult DefineDynamicId(System.UInt32 id, Smapi.Types.ICUserDataBlock parameters);


		/// <summary>
		/// This function reads a parameter list of a certain dynamic Id.
		/// </summary>
		/// <param name="id">
		/// Id to be defined.
		/// </param>
		/// <param name="parameters">
		/// List of Id:s used in definition of the dynamic Id.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ReadDynamicId(System.UInt32 id, out Smapi.Types.ICUserDataBlock parameters);

		/// <summary>
		/// This function clears a dynamic Id.
		/// </summary>
		/// <param name="id">
		/// Id to be defined.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ClearDynamicId(System.UInt32 id);


		/// <summary>
		/// This function clears all the dynamic Id:s.
		/// </summary>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult ClearAllDynamicIds();


		/// <summary>
		/// This function retrieves information about the dynamic Id:s.
		/// </summary>
		/// <param name="dynamicIdInfo">
		/// Maximum number of dynamic Id + maximum total number of Id's contained in
		/// all dynamic Id:s.
		/// </param>
		/// <returns>
		/// ScommHResult.
		/// </returns>
		ScommHResult GetDynamicIdInfo(out System.Collections.Generic.Dictionary<System.String, System.String> dynamicIdInfo);


		/// <summary>
		/// This function retrieves information about all duty cycle variables
		/// that can be read that are defined in the Database
		/// </summary>
		/// <value>
		/// String array containing all the possible duty cycle variables that can be read.
		/// </value>
		System.String[] AllReadDutyCycleVariableIds
		{
			get;
		}


		/// <summary>
		/// This function retrieves the path to the data base and is used by many functions
		/// (e.g. getIO, getValue, getDTC(it's del. methods), getFreezframe, AdjustProperties, WriteProperties).
		/// </summary>
		/// <value>
		/// complete external path to be used by sub-systems for finding the data base.
		/// </value>
		System.String DataBasePath
		{
			get;
		}


		/// <summary>
		/// This call-map retrieves the access key version.
		/// </summary>
		/// <param name="accessMode">
		/// Name of the access mode.
		/// </param>
		/// <param name="version">
		/// The version of the access key.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetAccessKeyVersion(System.String accessMode, out System.Int32 version);


		/// <summary>
		/// This call-map retrieves the hardware number of the device under test.
		/// </summary>
		/// <param name="hardwareNumber">
		/// Number in hex digit string.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetHardwareNumber(out System.String hardwareNumber);



		/// <summary>
		/// This call-map retrieves info about the execution state of the device.
		/// </summary>
		/// <param name="executingMode">
		/// The active class defined in ISO 14229-1.
		/// </param>
		/// <returns>
		/// HResult.
		/// </returns>
		ScommHResult GetServerExecutingMode(out ServerExecutingMode executingMode);
	}
}
