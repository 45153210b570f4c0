using System;
using System.Collections.Generic;
using System.Diagnostics;
using Smapi.Errors;
using Smapi.Libraries.Errors;
using Smapi.Libraries.Kwp2000.Parameters;

namespace Smapi.Libraries.Kwp2000
{
	#region Class definition
	/// <summary>
	/// Summary description for CKwp2000.
	/// </summary>
	internal class CKwp2000 : ICKwp2000
	{
		#region Private member fields

		private ICDefaultEcu _defaultEcu;
		byte[] _receivedResponse;
		/// <summary>
		/// This starts as true and is cleared only once a non-null ECU has been stored, so an
		/// instance built with null stays marked disposed.
		/// </summary>
		bool _disposed = true;
		#endregion

		#region Constructor
		/// <summary>
		/// Every service call goes through defaultEcu. A null ECU leaves the object usable only in
		/// the sense that each call fails into HandleException.
		/// </summary>
		public CKwp2000(ICDefaultEcu defaultEcu)
		{
			_defaultEcu = defaultEcu;
			if(_defaultEcu == null)
			{
				_disposed = true; 
				return;
			}

			_disposed = false; 
		}
		#endregion

		#region ICKwp2000
		/// <summary>
		/// Clears diagnostic information in one or multiple control units.
		/// </summary>
		/// <param name="groupOfDiagnosticInformation">Clear specific groups diagnostic information.</param>
		/// <returns>Standard ScommHResult.</returns>
		public ScommHResult ClearDiagnosticInformation(
			ushort groupOfDiagnosticInformation)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				// BitConverter gives the host byte order, which is little-endian on .NET Framework
				// on x86. Reversing puts the most significant byte first, so 0x1234 goes out as
				// 0x12, 0x34.
				byte[] arrData_0 = BitConverter.GetBytes(groupOfDiagnosticInformation);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ClearDiagnosticInformation);
				sendBuffer.AddRange(arrData_0);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);
				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				// ResetSourceMethod throws the exception itself, so this statement is not reached
				// in practice.
				throw hCommException;
			}
			catch (Exception e)
			{
				// Any exception other than HResultException, including the success-carrying
				// NoException, is turned into a result or a wrapped exception here.
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Disables or enables the setting of the DTC status bits in the control units.
		/// </summary>
		/// <param name="dtcSettingMode">0x01 enables, 0x02 disables DTC setting</param>
		/// <returns>Standard ScommHResult.</returns>
		public ScommHResult ControlDtcSetting(byte dtcSettingMode)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ControlDTCSetting);
				// The mode byte is passed through unchecked. The documented values are 0x01 to
				// enable and 0x02 to disable.
				sendBuffer.Add(dtcSettingMode);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);
				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Defines a local identifier for later use by the ReadDataByLocalIdentifier command.
		/// </summary>
		/// <param name="localId">The local identifier is the data identifier the defined record
		/// will have when later used by the ReadDataByLocalIdentifier command. This local
		/// identifier is the same as the one used in the ReadDataByLocalIdentifier command.</param>
		/// <param name="definitionMode">The local identifier definition mode will
		/// determine how the content of the defined data record will be delivered.</param>
		/// <returns>Standard ScommHResult.</returns>
		public ScommHResult DynamicallyDefineLocalIdentifier(
			byte localId,
			byte definitionMode)
		{
            _receivedResponse = new byte[0];
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.DynamicallyDefineLocalIdentifier);
				sendBuffer.Add(localId);
				sendBuffer.Add(definitionMode);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);
				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Defines a local identifier composed of other data fields for later use by the
		/// ReadDataByLocalIdentifier command.
		/// </summary>
		/// <param name="localId">The local identifier is the data identifier the defined record
		/// will have when later used by the ReadDataByLocalIdentifier command. This local
		/// identifier is the same as the one used in the ReadDataByLocalIdentifier command.</param>
		/// <param name="recordData">The record data list describes the local identifier content.
		/// Each list item will be added to the local identifer definition.</param>
		/// <returns>Standard ScommHResult.</returns>
		public ScommHResult DynamicallyDefineLocalIdentifier(
			byte localId,
			RecordData[] recordData)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.DynamicallyDefineLocalIdentifier);
				sendBuffer.Add(localId);
				// A null record list sends only the service id and localId. Each record adds three
				// bytes plus its DataRecord, in the order the ECU expects.
				if(recordData != null)
					foreach(RecordData rd in recordData)
					{	
						sendBuffer.Add(rd.DefinitionMode);
						sendBuffer.Add(rd.PositionInLocalId);
						sendBuffer.Add(rd.MemorySize);
						// DataRecord is appended at whatever length it has. MemorySize is sent as
						// given and is not compared with that length.
						sendBuffer.AddRange(rd.DataRecord);
					}
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);
				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// ECU Reset
		/// </summary>
		/// <param name="resetMode"></param>
		/// <returns></returns>
		public ScommHResult EcuReset(
			byte resetMode)
		{
			byte[] resetStatus = null;
			// The reset status is read and then discarded. The request and its failure handling
			// are the same as in the overload with an out parameter.
			return this.EcuReset(resetMode, out resetStatus);
		}

		/// <summary>
		/// Resets the control unit so it will restart.
		/// </summary>
		/// <param name="resetMode">Control unit restart modes.</param>
		/// <param name="resetStatus">The response for a positive response message is service data and is specific
		/// to the control unit. It can for example be used to indicate the response time
		/// the control unit will have once it has been restated using ecu Reset. First byte
		/// is the power down time in seconds.</param>
		/// <returns></returns>
		public ScommHResult EcuReset(
			byte resetMode,
			out byte[] resetStatus)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            resetStatus = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.EcuReset);
				sendBuffer.Add(resetMode);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// Only the first byte, the positive response id, is skipped, so a 3-byte reply
				// yields a 2-byte status. An empty reply makes statusSize -1, and the resulting
				// exception goes to HandleException.
				int statusSize = this._receivedResponse.Length-1;
				resetStatus = new byte[statusSize];
				Buffer.BlockCopy(this._receivedResponse, 1, resetStatus, 0, statusSize);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the common id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="commonId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="inputOutputControlParameter">Description of what actions the control
		/// unit will do to the control units identified inputs/outputs.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByCommonIdentifier(
			ushort commonId,
			byte inputOutputControlParameter)
		{
			byte[] controlStateRequest = null;
			byte[] controlStateResponse = null; 
			// Both arrays are null: no control state is sent, and any state returned is dropped.
			return this.InputOutputControlByCommonIdentifier(
				commonId, inputOutputControlParameter,
				controlStateRequest, out controlStateResponse);
		}

		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the common id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="commonId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="inputOutputControlParameter">Description of what actions the control
		/// unit will do to the control units identified inputs/outputs.</param>
		/// <param name="controlState">The control state data decides the control states of the
		/// identified control units inputs or outputs.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByCommonIdentifier(
			ushort commonId,
			byte inputOutputControlParameter,
			byte[] controlState)
		{
			byte[] controlStateResponse = null;
			return this.InputOutputControlByCommonIdentifier(
				commonId, inputOutputControlParameter,
				controlState, out controlStateResponse);
		}

		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the common id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="commonId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="inputOutputControlParameter">Description of what actions the control
		/// unit will do to the control units identified inputs/outputs.</param>
		/// <param name="controlState">The control state data decides the control states of the
		/// identified control units inputs or outputs.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByCommonIdentifier(
			ushort commonId,
			byte inputOutputControlParameter,
			out byte[] controlState)
		{
			// The cast to byte[] picks the four-argument overload with a request array instead of
			// this one, which would recurse.
			return this.InputOutputControlByCommonIdentifier(
				commonId, inputOutputControlParameter,
				(byte[])null, out controlState);
		}
		
		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the common id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="commonId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="inputOutputControlParameter">Description of what actions the control
		/// unit will do to the control units identified inputs/outputs.</param>
		/// <param name="controlStateRequest">The control state request data decides the control states of the
		/// identified control units inputs or outputs.</param>
		/// <param name="controlStateResponse">The control state response data is included in the
		/// answer if required by the actual global data identifier for a specific vehicle manufacturer.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByCommonIdentifier(
			ushort commonId,
			byte inputOutputControlParameter,
			byte[] controlStateRequest,
			out byte[] controlStateResponse)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            controlStateResponse = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(commonId);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.InputOutputControlByCommonIdentifier);
				sendBuffer.AddRange(arrData_0);
				sendBuffer.Add(inputOutputControlParameter);
				// A null control state sends only id and parameter. An empty array gives the same
				// request bytes.
				if(controlStateRequest != null)
					sendBuffer.AddRange(controlStateRequest);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// A reply of exactly 4 bytes is only the echoed header, so the output stays an
				// empty array rather than null.
				if(this._receivedResponse.Length <= 4)
					return 0;//No extra data in ECU response

				// For example, a 7-byte reply gives a 3-byte control state taken from offset 4.
				int wantedBytes = this._receivedResponse.Length-4;
				//Discard 4 first bytes (always contains 0x6F, commonId (2 bytes) and a 
				//inputOutputControlParameter),
				controlStateResponse = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse, 4, controlStateResponse,
					0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the local id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="localId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="controlParameter">Description of what actions the control unit will
		/// do to the control units identified inputs/outputs.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByLocalIdentifier(
			byte localId,
			byte controlParameter)
		{
			byte[] controlStateRequest = null;
			byte[] controlStateResponse = null; 
			return this.InputOutputControlByLocalIdentifier(
				localId, controlParameter, controlStateRequest, out controlStateResponse);
		}
		
		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the local id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="localId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="controlParameter">Description of what actions the control unit will
		/// do to the control units identified inputs/outputs.</param>
		/// <param name="controlState">The control state data decides the control states of the
		/// identified control units inputs or outputs.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByLocalIdentifier(
			byte localId,
			byte controlParameter,
			byte[] controlState)
		{
			byte[] controlStateResponse = null; 
			return this.InputOutputControlByLocalIdentifier(
				localId, controlParameter, controlState, out controlStateResponse);
		}

		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the local id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="localId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="controlParameter">Description of what actions the control unit will
		/// do to the control units identified inputs/outputs.</param>
		/// <param name="controlState">The control state data decides the control states of the
		/// identified control units inputs or outputs.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByLocalIdentifier(
			byte localId,
			byte controlParameter,
			out byte[] controlState)
		{
			return this.InputOutputControlByLocalIdentifier(
				localId, controlParameter, (byte[])null, out controlState);

		}

		/// <summary>
		/// Request the control unit to control its inputs or outputs identified by the local id
		/// by some internal states or control programs.
		/// </summary>
		/// <param name="localId">The parameters identify what control unit inputs or outputs are to be
		/// controlled through their common data identifier.</param>
		/// <param name="controlParameter">Description of what actions the control unit will
		/// do to the control units identified inputs/outputs.</param>
		/// <param name="controlStateRequest">The control state request data decides the control states of the
		/// identified control units inputs or outputs.</param>
		/// <param name="controlStateResponse">The control state response data is included in the
		/// answer if required by the actual global data identifier for a specific vehicle manufacturer.</param>
		/// <returns></returns>
		public ScommHResult InputOutputControlByLocalIdentifier(
			byte localId,
			byte controlParameter,
			byte[] controlStateRequest,
			out byte[] controlStateResponse)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            controlStateResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.InputOutputControlByLocalIdentifier);
				sendBuffer.Add(localId);
				sendBuffer.Add(controlParameter);
				if(controlStateRequest != null)
					sendBuffer.AddRange(controlStateRequest);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// The header here is 3 bytes because the local id is one byte, against two for the
				// common id.
				if(this._receivedResponse.Length <= 3)
					return 0;//No extra data in ECU response

				// For example, a 5-byte reply yields 2 state bytes starting at offset 3.
				int wantedBytes = this._receivedResponse.Length-3;
				//Discard 3 first bytes (always contains 0x70, localId and controlParameter).
				//Copy the rest of the _receivedResponse buffer....
				controlStateResponse = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse, 3, controlStateResponse,
					0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Reads a record from the ECU by referring to its common id.
		/// </summary>
		/// <param name="commonId">The data record common id is a specific record identifier that
		/// is globally defined over all different vehicle manufacturers.</param>
		/// <param name="recordValue">The response from the ECU.</param>
		/// <returns></returns>
		public ScommHResult ReadDataByCommonIdentifier(ushort commonId, out byte[] recordValue)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            recordValue = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(commonId);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadDataByCommonIdentifier);
				sendBuffer.AddRange(arrData_0);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// A 3-byte reply echoes the id with no record, and it yields an empty, non-null
				// recordValue.
				if(this._receivedResponse.Length <= 3)
					return 0;//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-3;
				//Discard 3 first bytes (always contains 0x62, commonId (2 bytes)).
				//Copy the rest of the _receivedResponse buffer....
				recordValue = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse, 3, recordValue,
					0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Reads a record from the ECU by referring to its local id.
		/// </summary>
		/// <param name="localId">Local identifier.</param>
		/// <param name="recordValue">The content of the ECU response.</param>
		/// <returns></returns>
		public ScommHResult ReadDataByLocalIdentifier(byte localId, out byte[] recordValue)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            recordValue = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadDataByLocalIdentifier);
				sendBuffer.Add(localId);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// A reply of 2 bytes or fewer counts as carrying no record.
				if(this._receivedResponse.Length <= 2)
					return 0;//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-2;
				//Discard 2 first bytes (always contains 0x61 and localId).
				//Copy the rest of the _receivedResponse buffer....
				recordValue = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse, 2, recordValue,
					0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Reads diagnostic trouble codes (valid only for KWP2000).
		/// </summary>
		/// <param name="statusOfDtcRequest">Converference to the ISO-specification
		/// ISO/DIS 15031-5, section A.2.2.</param>
		/// <param name="groupOfDtc">The requested groups of DTC's, if enhanced emission system DTC groups
		/// are requested the DTC status availability mask will be indicated in the
		/// response of the control unit.</param>
		/// <param name="numberOfDtc">0x00 indicates that no DTCs has been read.</param>
		/// <param name="listOfDtcAndStatus">List of DTCs and their status.</param>
		/// <returns></returns>
		public ScommHResult ReadDiagnosticTroubleCodesByStatus(
			byte statusOfDtcRequest,
			ushort groupOfDtc,
			out byte numberOfDtc,
			out DtcAndStatus[] listOfDtcAndStatus)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			// numberOfDtc stays 0xff when the exchange fails before the reply is parsed, which
			// tells it apart from an ECU that reported 0.
			numberOfDtc = 0xff;
			listOfDtcAndStatus = new DtcAndStatus[0];
			try
			{
				byte[] arrData_0 = new byte[0];

				byte[] arrData_1 = BitConverter.GetBytes(groupOfDtc);
				Array.Reverse(arrData_1);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadDiagnosticTroubleCodesByStatus);
				sendBuffer.Add(statusOfDtcRequest);
				sendBuffer.AddRange(arrData_1);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// Fewer than 2 bytes means the count byte is missing. This is reported as
				// EN_ECU_NOT_ENOUGH_DATA rather than as an empty list.
				if(this._receivedResponse.Length < 2)
				{
					string message = "Not enough data received from the " +
						"ECU.";
					exc.Message = message;
					exc.ErrorGroup = ErrorGroup.Ecu;
					exc.ErrorAction = ErrorAction.NoAction;
					return ScommHResult.EN_ECU_NOT_ENOUGH_DATA;
				}

				int wantedBytes = this._receivedResponse.Length-2;
				arrData_0= new byte[wantedBytes];
				// The count byte is returned as the ECU sent it. The list below is built from the
				// bytes actually present, so its length can differ from this count.
				numberOfDtc = this._receivedResponse[1];
				//Discard 2 first bytes (always contains 0x58 and numberOfDtc).
				//Copy the rest of the _receivedResponse buffer....
				Buffer.BlockCopy(this._receivedResponse, 2, arrData_0, 0,
					wantedBytes);

				List<DtcAndStatus> tmpList = new List<DtcAndStatus>();
				int index = 0;
				// Entries are 3 bytes each: a big-endian 2-byte DTC number and then a status byte.
				// For example, 7 data bytes give two entries, and the trailing byte is dropped.
				do
				{
					// Stop if fewer than two bytes remain, since a DTC number cannot be formed.
					if((index+1) >= arrData_0.Length)
						break;

					byte[] tmpBytes = new byte[2];

					DtcAndStatus tmpStruct = new DtcAndStatus();

					System.Array.Copy(arrData_0, index, tmpBytes, 0, tmpBytes.Length);
					// The high byte comes first, so bytes 0x12, 0x34 give DTC number 0x1234.
					tmpStruct.DtcNumber = (ushort)(tmpBytes[0]<<8 | tmpBytes[1]);
					index+=2;

					// A number with no status byte after it is not added to the list.
					if(index >= arrData_0.Length)
						break;

					tmpStruct.StatusOfDtc = arrData_0[index];
					index+=1;

					tmpList.Add(tmpStruct);
				} while(index < arrData_0.Length);

				listOfDtcAndStatus = tmpList.ToArray();

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}
		
		/// <summary>
		/// Read Ecu Identification
		/// </summary>
		/// <param name="identificationOption"></param>
		/// <param name="identificationRecordValue"></param>
		/// <returns></returns>
		public ScommHResult ReadEcuIdentification(
			byte identificationOption,
			out byte[] identificationRecordValue)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            identificationRecordValue = new byte[0];
			try
			{
				//Build the request...
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadECUIdentification);
				sendBuffer.Add(identificationOption);	
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// Unlike most readers this uses <, so a 2-byte reply yields an empty array through
				// the copy path.
				if(this._receivedResponse.Length < 2)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-2;
				//Discard 2 first bytes (always contains 0x5A and identificationOption).
				//Copy the rest of the _receivedResponse buffer....
				identificationRecordValue = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse, 2, identificationRecordValue,
					0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Reads freeze frame date without extra frame data.
		/// </summary>
		/// <param name="freezeframeNumber">Identifies which freeze frame shall be retrieved. A 0 (zero)
		/// value identifies that the retrieving shall be from the first freeze frame
		/// available, usually called "most recent freeze frame". From the enhanced
		/// emission system we have a reference to the ISOdocument ISO/DIS 15031-5,
		/// section A.2.1.</param>
		/// <param name="recordAccessMethodIdentifier">Converference to ISO/DIS 15031-5, section 7.1.6.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <returns></returns>
		public ScommHResult ReadFreezeFrameData(
			byte freezeframeNumber,
			byte recordAccessMethodIdentifier,
			out ushort recordIdentification)
		{
			byte[] freezeFrameData = null;
			// -1 is the marker for no record identification. It makes the internal method omit
			// that field from the request.
			return this.ReadFreezeFrameDataInternal(
				freezeframeNumber, recordAccessMethodIdentifier, -1,
				out freezeFrameData, 2, out recordIdentification);
		}

		/// <summary>
		/// Reads freeze frame date without extra frame data.
		/// </summary>
		/// <param name="freezeframeNumber">Identifies which freeze frame shall be retrieved. A 0 (zero)
		/// value identifies that the retrieving shall be from the first freeze frame
		/// available, usually called "most recent freeze frame". From the enhanced
		/// emission system we have a reference to the ISOdocument ISO/DIS 15031-5,
		/// section A.2.1.</param>
		/// <param name="recordAccessMethodIdentifier">Converference to ISO/DIS 15031-5, section 7.1.6.</param>
		/// <param name="freezeframeData">The actual freeze frame date fetched from the ECU.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <returns></returns>
		public ScommHResult ReadFreezeFrameData(
			byte freezeframeNumber,
			byte recordAccessMethodIdentifier,
			out byte[] freezeframeData,
			out ushort recordIdentification)
		{
			// This is overwritten by the internal call; the assignment only satisfies the out rule
			// before the call.
			recordIdentification = 0xffff;
			return this.ReadFreezeFrameDataInternal(
				freezeframeNumber, recordAccessMethodIdentifier, -1,
				out freezeframeData, 2, out recordIdentification);
		}

		/// <summary>
		/// Reads freeze frame date with extra frame data.
		/// </summary>
		/// <param name="freezeframeNumber">Identifies which freeze frame shall be retrieved. A 0 (zero)
		/// value identifies that the retrieving shall be from the first freeze frame
		/// available, usually called "most recent freeze frame". From the enhanced
		/// emission system we have a reference to the ISOdocument ISO/DIS 15031-5,
		/// section A.2.1.</param>
		/// <param name="recordAccessMethodIdentifier">Converference to ISO/DIS 15031-5, section 7.1.6.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <param name="freezeframeData">The actual freeze frame date fetched from the ECU.</param>
		/// <returns></returns>
		public ScommHResult ReadFreezeFrameData(
			byte freezeframeNumber,
			byte recordAccessMethodIdentifier,
			byte recordIdentification,
			out byte[] freezeframeData)
		{
			ushort recordIdentificationOut = 0xffff;
			return this.ReadFreezeFrameDataInternal(
				freezeframeNumber, recordAccessMethodIdentifier, recordIdentification,
				out freezeframeData, 1, out recordIdentificationOut);
		}

		/// <summary>
		/// Reads freeze frame date with extra frame data.
		/// </summary>
		/// <param name="freezeframeNumber">Identifies which freeze frame shall be retrieved. A 0 (zero)
		/// value identifies that the retrieving shall be from the first freeze frame
		/// available, usually called "most recent freeze frame". From the enhanced
		/// emission system we have a reference to the ISOdocument ISO/DIS 15031-5,
		/// section A.2.1.</param>
		/// <param name="recordAccessMethodIdentifier">Converference to ISO/DIS 15031-5, section 7.1.6.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <param name="freezeframeData">The actual freeze frame date fetched from the ECU.</param>
		/// <returns></returns>
		public ScommHResult ReadFreezeFrameData(
			byte freezeframeNumber,
			byte recordAccessMethodIdentifier,
			ushort recordIdentification,
			out byte[] freezeframeData)
		{
			ushort recordIdentificationOut = 0xffff;
			return this.ReadFreezeFrameDataInternal(
				freezeframeNumber, recordAccessMethodIdentifier, (short)recordIdentification,
				out freezeframeData, 2, out recordIdentificationOut);
		}

		/// <summary>
		/// Read freeze frame data
		/// </summary>
		/// <param name="freezeframeNumber"></param>
		/// <param name="recordAccessMethodIdentifier"></param>
		/// <param name="recordIdentification"></param>
		/// <param name="freezeframeData"></param>
		/// <param name="nrOfBytesInRecordIdentification"></param>
		/// <param name="recordIdentificationOut"></param>
		/// <returns></returns>
		public ScommHResult ReadFreezeFrameDataInternal(
			byte freezeframeNumber,
			byte recordAccessMethodIdentifier,
			short recordIdentification,
			out byte[] freezeframeData,
			ushort nrOfBytesInRecordIdentification,
			out ushort recordIdentificationOut)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			freezeframeData = new byte[0];
			recordIdentificationOut = 0xffff;
			try
			{
				byte[] arrData_0 = null;
				// The same -1 marker is checked both when the field is encoded and when it is
				// appended, so the two checks must stay in step.
				if(recordIdentification != -1)
				{
					arrData_0 = BitConverter.GetBytes(recordIdentification);
					// Resizing keeps element 0, which is the low byte on a little-endian host, so
					// a 1-byte identification sends the low byte of the value.
					if(nrOfBytesInRecordIdentification == 1)
						Array.Resize(ref arrData_0, 1);
					Array.Reverse(arrData_0);
				}

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadFreezeFrameData);
				sendBuffer.Add(freezeframeNumber);	
				sendBuffer.Add(recordAccessMethodIdentifier);
				if(recordIdentification != -1)
					sendBuffer.AddRange(arrData_0);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// The minimum is the 3 header bytes plus the identification width. A shorter reply
				// leaves freeze frame data empty and the identification at 0xffff.
				if(this._receivedResponse.Length < 3+nrOfBytesInRecordIdentification)
					return 0;	//No extra data in ECU response

				// For example, with width 2, a 10-byte reply gives 5 data bytes copied from offset
				// 2, and the identification is read from bytes 8 and 9.
				int wantedBytes = this._receivedResponse.Length-(3+nrOfBytesInRecordIdentification);
				//Skip the 2 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				freezeframeData = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,2,
					freezeframeData, 0, wantedBytes);

				byte[] arrRecordIdentification = new byte[2];
				// The identification is always taken as the last two reply bytes, even when the
				// width is 1.
				Buffer.BlockCopy(this._receivedResponse, this._receivedResponse.Length-2,
					arrRecordIdentification, 0, 2);
				byte a = arrRecordIdentification[0];
				byte b = arrRecordIdentification[1];
				// The result is big-endian: bytes 0x01, 0x02 give 0x0102.
				recordIdentificationOut = (ushort)((a << 8) | b);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Read Memory By Address
		/// </summary>
		/// <param name="memoryAddress"></param>
		/// <param name="memorySize"></param>
		/// <param name="recordValue"></param>
		/// <returns></returns>
		public ScommHResult ReadMemoryByAddress(
			uint memoryAddress,
			byte memorySize,
			out byte[] recordValue)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            recordValue = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(memoryAddress);
				// The address goes out as 3 bytes. The resize is done before the reverse so that
				// the top byte is the one removed: 0x00123456 becomes 0x12, 0x34, 0x56. Any bits
				// above 24 are lost.
				Array.Resize(ref arrData_0, 3/*size in bytes*/);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadMemoryByAddress);
				sendBuffer.AddRange(arrData_0);
				// memorySize is one byte, so a single request covers at most 255 bytes.
				sendBuffer.Add(memorySize);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// Only the positive response id is skipped. There is no length check, so an empty
				// reply makes the size -1 and the resulting exception is handled below.
				int wantedBytes = this._receivedResponse.Length-1;
				//Discard 1 first bytes (always contains 0x63),
				//Copy the rest of the _receivedResponse buffer....
				recordValue = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,1,
					recordValue, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}
		
		/// <summary>
		/// Read Status Of Diagnostic Trouble Codes
		/// </summary>
		/// <param name="groupOfDtc"></param>
		/// <param name="numberOfDtc"></param>
		/// <param name="listOfDtcInfo"></param>
		/// <returns></returns>
		public ScommHResult ReadStatusOfDiagnosticTroubleCodes(
			ushort groupOfDtc,
			out byte numberOfDtc,
			out DtcInfo[] listOfDtcInfo)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			// The count defaults to 0 here, unlike 0xff in the ReadDiagnosticTroubleCodesByStatus
			// reader.
			numberOfDtc = 0x00;
			listOfDtcInfo = new DtcInfo[0];
			try
			{
				byte[] arrData_0 = new byte[0];

				byte[] arrData_1 = BitConverter.GetBytes(groupOfDtc);
				Array.Reverse(arrData_1);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadStatusOfDiagnosticTroubleCodes);
				sendBuffer.AddRange(arrData_1);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				if(this._receivedResponse.Length < 2)
				{
					string message = "Not enough data received from the " +
						"ECU.";
					exc.Message = message;
					exc.ErrorGroup = ErrorGroup.Ecu;
					exc.ErrorAction = ErrorAction.NoAction;
					return ScommHResult.EN_ECU_NOT_ENOUGH_DATA;
				}

				int wantedBytes = this._receivedResponse.Length-2;
				arrData_0= new byte[wantedBytes];
				numberOfDtc = this._receivedResponse[1];
				//Discard 2 first bytes (always contains 0x57 and numberOfDtc).
				//Copy the rest of the _receivedResponse buffer....
				Buffer.BlockCopy(this._receivedResponse, 2, arrData_0, 0,
					wantedBytes);

				List<DtcInfo> tmpList = new List<DtcInfo>();
				int index = 0;
				// Each entry is a 2-byte number, a status byte, and a block of supplier data whose
				// size is shared by all entries.
				do
				{
					if((index+1) >= arrData_0.Length)
						break;

					byte[] tmpBytes = new byte[2];

					DtcInfo tmpStruct = new DtcInfo();

					System.Array.Copy(arrData_0, index, tmpBytes, 0, tmpBytes.Length);
					// The supplier size is the bytes left after 3 per DTC, split evenly. For
					// example, 10 data bytes with 2 DTCs give (10 - 6) / 2 = 2 bytes per entry.
					int pieceSize = (arrData_0.Length - (numberOfDtc * 3)) / numberOfDtc;
					tmpStruct.DtcNumber = (ushort)(tmpBytes[0]<<8 | tmpBytes[1]);
					index+=2;

					if(index >= arrData_0.Length)
						break;

					tmpStruct.StatusOfDtc = arrData_0[index];
					index+=1;

					if(pieceSize > 0 && index >= arrData_0.Length)
						break;

					// The supplier array has exactly pieceSize bytes. The index only moves forward
					// by that size, so entries stay aligned only when the ECU used equal sizes.
					tmpStruct.SupplierData = new byte[pieceSize];
					System.Array.Copy(arrData_0, index, tmpStruct.SupplierData, 0, pieceSize);

					if(pieceSize > 0 && index >= arrData_0.Length)
						break;

					// This copies the same bytes as the Array.Copy above into the same array, so
					// the contents are unchanged.
					System.Buffer.BlockCopy(arrData_0, index, tmpStruct.SupplierData, 0, pieceSize);
					index+=pieceSize;
					

					tmpList.Add(tmpStruct);
				} while(index < arrData_0.Length);

				listOfDtcInfo = tmpList.ToArray();

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Request Download
		/// </summary>
		/// <param name="memoryAddress"></param>
		/// <param name="dataFormatIdentifier"></param>
		/// <param name="uncompressedMemorySize"></param>
		/// <param name="transferResponseParameter"></param>
		/// <returns></returns>
		public ScommHResult RequestDownload(
			uint memoryAddress,
			byte dataFormatIdentifier,
			uint uncompressedMemorySize,
			out byte transferResponseParameter)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			transferResponseParameter = 0xff;
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(memoryAddress);
				// Address and size each go out as 3 big-endian bytes, around the format byte: id,
				// address, format, size.
				Array.Resize(ref arrData_0, 3/*size in bytes*/);
				Array.Reverse(arrData_0);

				byte[] arrData_1 = BitConverter.GetBytes(uncompressedMemorySize);
				Array.Resize(ref arrData_1, 3/*size in bytes*/);
				Array.Reverse(arrData_1);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.RequestDownload);
				sendBuffer.AddRange(arrData_0);
				sendBuffer.Add(dataFormatIdentifier);
				sendBuffer.AddRange(arrData_1);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// Only byte 1 is read, so a reply needs at least 2 bytes. A shorter one is
				// reported as EN_ECU_NOT_ENOUGH_DATA, and the parameter stays 0xff.
				if(this._receivedResponse.Length < 2)
				{
					string message = "Not enough data received from the " +
						"ECU.";
					exc.Message = message;
					exc.ErrorGroup = ErrorGroup.Ecu;
					exc.ErrorAction = ErrorAction.NoAction;
					return ScommHResult.EN_ECU_NOT_ENOUGH_DATA;
				}

				transferResponseParameter = this._receivedResponse[1];

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Request Routine Results By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <param name="routineResult"></param>
		/// <returns></returns>
		public ScommHResult RequestRoutineResultsByAddress(
			uint routineAddress,
			out byte[] routineResult)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			routineResult = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(routineAddress);
				Array.Resize(ref arrData_0, 3/*size in bytes*/);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.RequestRoutineResultsByAddress);
				sendBuffer.AddRange(arrData_0);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// The 4 skipped bytes match the response id followed by the 3-byte routine
				// address.
				if(this._receivedResponse.Length < 4)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-4;
				//Discard 4 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				routineResult = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,4,
					routineResult, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Request Routine Results By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="routineResult"></param>
		/// <returns></returns>
		public ScommHResult RequestRoutineResultsByLocalIdentifier(
			byte localId,
			out byte[] routineResult)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			routineResult = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.RequestRoutineResultsByLocalIdentifier);
				sendBuffer.Add(localId);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// The 2 skipped bytes are the response id and the local id. A 2-byte reply gives
				// an empty result.
				if(this._receivedResponse.Length < 2)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-2;
				//Discard 2 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				routineResult = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,2,
					routineResult, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Request Transfer Exit
		/// </summary>
		/// <returns></returns>
		public ScommHResult RequestTransferExit()
		{
			byte[] transferResponseParameter = null;
			// A null request parameter sends the bare service id.
			return this.RequestTransferExit(null, out transferResponseParameter);
		}

		/// <summary>
		///  Request Transfer Exit
		/// </summary>
		/// <param name="transferRequestParameter"></param>
		/// <returns></returns>
		public ScommHResult RequestTransferExit(
			byte[] transferRequestParameter)
		{
			byte[] transferResponseParameter = null;
			return this.RequestTransferExit(transferRequestParameter,
				out transferResponseParameter);
		}

		/// <summary>
		///  Request Transfer Exit
		/// </summary>
		/// <param name="transferResponseParameter"></param>
		/// <returns></returns>
		public ScommHResult RequestTransferExit(
			out byte[] transferResponseParameter)
		{
			return this.RequestTransferExit(
				null, out transferResponseParameter);
		}

		/// <summary>
		/// Request Transfer Exit
		/// </summary>
		/// <param name="transferRequestParameter"></param>
		/// <param name="transferResponseParameter"></param>
		/// <returns></returns>
		public ScommHResult RequestTransferExit(
			byte[] transferRequestParameter,
			out byte[] transferResponseParameter)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            transferResponseParameter = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.RequestTransferExit);
				if(transferRequestParameter != null)
					sendBuffer.AddRange(transferRequestParameter);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// Only an exact 1-byte reply takes the early exit. An empty reply reaches the copy
				// with a size of -1, and the resulting exception is handled below.
				if(this._receivedResponse.Length == 1)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-1;
				//Discard 1 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				transferResponseParameter = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,1,
					transferResponseParameter, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Request Upload
		/// </summary>
		/// <param name="memoryAddress"></param>
		/// <param name="dataFormatIdentifier"></param>
		/// <param name="uncompressedMemorySize"></param>
		/// <param name="transferResponseParameter"></param>
		/// <returns></returns>
		public ScommHResult RequestUpload(
			uint memoryAddress,
			byte dataFormatIdentifier,
			uint uncompressedMemorySize,
			out byte transferResponseParameter)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			transferResponseParameter = 0xff;
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(memoryAddress);
				Array.Resize(ref arrData_0, 3/*size in bytes*/);
				Array.Reverse(arrData_0);

				byte[] arrData_1 = BitConverter.GetBytes(uncompressedMemorySize);
				Array.Resize(ref arrData_1, 3/*size in bytes*/);
				Array.Reverse(arrData_1);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.RequestUpload);
				sendBuffer.AddRange(arrData_0);
				sendBuffer.Add(dataFormatIdentifier);
				sendBuffer.AddRange(arrData_1);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				if(this._receivedResponse.Length < 2)
				{
					string message = "Not enough data received from the " +
						"ECU.";
					exc.Message = message;
					exc.ErrorGroup = ErrorGroup.Ecu;
					exc.ErrorAction = ErrorAction.NoAction;
					return ScommHResult.EN_ECU_NOT_ENOUGH_DATA;
				}

				// This follows the same rules as RequestDownload: the request layout is the same,
				// and only byte 1 of the reply is returned.
				transferResponseParameter = this._receivedResponse[1];

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Security Access
		/// </summary>
		/// <param name="accessMode"></param>
		/// <param name="seed"></param>
		/// <returns></returns>
		public ScommHResult SecurityAccess(
			byte accessMode,
			out byte[] seed)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			seed = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.SecurityAccess);
				sendBuffer.Add(accessMode);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// A reply of only id and mode, as in a key acknowledgement, yields an empty seed
				// rather than null.
				if(this._receivedResponse.Length <= 2)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-2;
				//Discard 2 first bytes (always contains 0x67, accessMode),
				//Copy the rest of the _receivedResponse buffer....
				seed = new byte[wantedBytes];
				// Every byte after the header is taken as the seed. Its length is whatever the ECU
				// sends.
				Buffer.BlockCopy(this._receivedResponse, 2, seed, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Security Access
		/// </summary>
		/// <param name="accessMode"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public ScommHResult SecurityAccess(
			byte accessMode,
			byte[] key)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.SecurityAccess);
				sendBuffer.Add(accessMode);
				// A null key sends only service id and mode. The reply is kept only in
				// ReceivedResponse.
				if(key != null)
					sendBuffer.AddRange(key);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Starts diagnostic session.
		/// </summary>
		/// <param name="diagnosticSession">Diagnostics session enum.</param>
		/// <returns>Standard ScommHResult.</returns>
		public ScommHResult StartDiagnosticSession(byte diagnosticSession)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
                sendBuffer.Add((byte)Kwp2000ServiceId.StartDiagnosticSession);
				sendBuffer.Add(diagnosticSession);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);
				return 0;
			}
			catch (HResultException hCommException)
			{
                this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Start Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByAddress(
			uint routineAddress)
		{
			byte[] routineEntryStatusResponse = null;
			// The casts pick the array overload. Without them, null matches more than one
			// overload.
			return this.StartRoutineByAddress(
				routineAddress,
				(byte[])null,
				out routineEntryStatusResponse);
		}

		/// <summary>
		/// Start Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <param name="routineEntryOption"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByAddress(
			uint routineAddress,
			byte[] routineEntryOption)
		{
			byte[] routineEntryStatusResponse = null;
			return this.StartRoutineByAddress(
				routineAddress,
				routineEntryOption,
				out routineEntryStatusResponse);
		}

		/// <summary>
		/// Start Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <param name="routineEntryStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByAddress(
			uint routineAddress,
			out byte[] routineEntryStatusResponse)
		{
			return this.StartRoutineByAddress(
				routineAddress,
				(byte[])null,
				out routineEntryStatusResponse);
		}

		/// <summary>
		/// Start Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <param name="routineEntryOption"></param>
		/// <param name="routineEntryStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByAddress(
			uint routineAddress,
			byte[] routineEntryOption,
			out byte[] routineEntryStatusResponse)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            routineEntryStatusResponse = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(routineAddress);
				Array.Resize(ref arrData_0, 3/*size in bytes*/);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.StartRoutineByAddress);
				sendBuffer.AddRange(arrData_0);
				if(routineEntryOption != null)
					sendBuffer.AddRange(routineEntryOption);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// As with the other address routines, 4 bytes cover the response id and the echoed
				// 3-byte address.
				if(this._receivedResponse.Length < 4)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-4;
				//Discard 4 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				routineEntryStatusResponse = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,4,
					routineEntryStatusResponse, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Start Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByLocalIdentifier(
			byte localId)
		{
			byte[] routineEntryStatusResponse = null;
			return this.StartRoutineByLocalIdentifier(
				localId,
				(byte[])null,
				out routineEntryStatusResponse);
		}

		/// <summary>
		/// Start Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="routineEntryOption"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByLocalIdentifier(
			byte localId,
			byte[] routineEntryOption)
		{
			byte[] routineEntryStatusResponse = null;
			return this.StartRoutineByLocalIdentifier(
				localId,
				routineEntryOption,
				out routineEntryStatusResponse);
		}

		/// <summary>
		/// Start Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="routineEntryStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByLocalIdentifier(
			byte localId,
			out byte[] routineEntryStatusResponse)
		{
			return this.StartRoutineByLocalIdentifier(
				localId,
				(byte[])null,
				out routineEntryStatusResponse);
		}

		/// <summary>
		/// Start Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="routineEntryOption"></param>
		/// <param name="routineEntryStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StartRoutineByLocalIdentifier(
			byte localId,
			byte[] routineEntryOption,
			out byte[] routineEntryStatusResponse)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            routineEntryStatusResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.StartRoutineByLocalIdentifier);
				sendBuffer.Add(localId);
				if(routineEntryOption != null)
					sendBuffer.AddRange(routineEntryOption);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// A 2-byte reply is only the header and gives an empty status.
				if(this._receivedResponse.Length < 2)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-2;
				//Discard 2 first bytes (always contains 0x71 and localId),
				//Copy the rest of the _receivedResponse buffer....
				routineEntryStatusResponse = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,2,
					routineEntryStatusResponse, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Stop Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByAddress(
			uint routineAddress)
		{
			byte[] routineExitStatusResponse = null;
			return this.StopRoutineByAddress(
				routineAddress,
				(byte[])null,
				out routineExitStatusResponse);
		}
		
		/// <summary>
		/// Stop Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <param name="routineExitOption"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByAddress(
			uint routineAddress,
			byte[] routineExitOption)
		{
			byte[] routineExitStatusResponse = null;
			return this.StopRoutineByAddress(
				routineAddress,
				routineExitOption,
				out routineExitStatusResponse);
		}

		/// <summary>
		/// Stop Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <param name="routineExitStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByAddress(
			uint routineAddress,
			out byte[] routineExitStatusResponse)
		{
			return this.StopRoutineByAddress(
				routineAddress,
				(byte[])null,
				out routineExitStatusResponse);
		}

		/// <summary>
		/// Stop Routine By Address
		/// </summary>
		/// <param name="routineAddress"></param>
		/// <param name="routineExitOption"></param>
		/// <param name="routineExitStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByAddress(
			uint routineAddress,
			byte[] routineExitOption,
			out byte[] routineExitStatusResponse)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            routineExitStatusResponse = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(routineAddress);
				Array.Resize(ref arrData_0, 3/*size in bytes*/);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.StopRoutineByAddress);
				sendBuffer.AddRange(arrData_0);
				if(routineExitOption != null)
					sendBuffer.AddRange(routineExitOption);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// This uses the same 4-byte header rule as StartRoutineByAddress.
				if(this._receivedResponse.Length < 4)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-4;
				//Discard 4 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				routineExitStatusResponse = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,4,
					routineExitStatusResponse, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Stop Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByLocalIdentifier(
			byte localId)
		{
			byte[] routineExitStatusResponse = null;
			return this.StopRoutineByLocalIdentifier(
				localId,
				(byte[])null,
				out routineExitStatusResponse);
		}

		/// <summary>
		/// Stop Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="routineExitOption"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByLocalIdentifier(
			byte localId,
			byte[] routineExitOption)
		{
			byte[] routineExitStatusResponse = null;
			return this.StopRoutineByLocalIdentifier(
				localId,
				routineExitOption,
				out routineExitStatusResponse);
		}

		/// <summary>
		/// Stop Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="routineExitStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByLocalIdentifier(
			byte localId,
			out byte[] routineExitStatusResponse)
		{
			return this.StopRoutineByLocalIdentifier(
				localId,
				(byte[])null,
				out routineExitStatusResponse);
		}

		/// <summary>
		/// Stop Routine By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="routineExitOption"></param>
		/// <param name="routineExitStatusResponse"></param>
		/// <returns></returns>
		public ScommHResult StopRoutineByLocalIdentifier(
			byte localId,
			byte[] routineExitOption,
			out byte[] routineExitStatusResponse)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            routineExitStatusResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.StopRoutineByLocalIdentifier);
				sendBuffer.Add(localId);
				if(routineExitOption != null)
					sendBuffer.AddRange(routineExitOption);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

                // This uses the same 2-byte header rule as StartRoutineByLocalIdentifier.
                if (_receivedResponse.Length < 2)
                {
                    return 0;	//No extra data in ECU response
                }

				int wantedBytes = this._receivedResponse.Length-2;
				//Discard 2 first bytes (always 0x72 and localId),
				//Copy the rest of the _receivedResponse buffer....
				routineExitStatusResponse = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,2,
					routineExitStatusResponse, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Tester Present
		/// </summary>
		/// <returns></returns>
		public ScommHResult TesterPresent()
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				// Only the service id is sent. The overload below adds the responseRequired byte.
				sendBuffer.Add((byte)Kwp2000ServiceId.TesterPresent);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Tester Present
		/// </summary>
		/// <param name="responseRequired"></param>
		/// <returns></returns>
		public ScommHResult TesterPresent(
			byte responseRequired)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.TesterPresent);
				sendBuffer.Add(responseRequired);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Transfer data
		/// </summary>
		/// <param name="transferRequestParameters"></param>
		/// <returns></returns>
		public ScommHResult TransferData(
			byte[] transferRequestParameters)
		{
			byte[] transferResponseParameters = null;
			return this.TransferData(
				transferRequestParameters,
				out transferResponseParameters);
		}

		/// <summary>
		/// Transfer data
		/// </summary>
		/// <param name="transferResponseParameters"></param>
		/// <returns></returns>
		public ScommHResult TransferData(
			out byte[] transferResponseParameters)
		{
			return this.TransferData(
				(byte[])null,
				out transferResponseParameters);
		}

		/// <summary>
		/// Transfer data
		/// </summary>
		/// <param name="transferRequestParameters"></param>
		/// <param name="transferResponseParameters"></param>
		/// <returns></returns>
		public ScommHResult TransferData(
			byte[] transferRequestParameters,
			out byte[] transferResponseParameters)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
            transferResponseParameters = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.TransferData);
				if(transferRequestParameters != null)
					sendBuffer.AddRange(transferRequestParameters);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// Only the first reply byte is skipped. There is no length guard, so an empty
				// reply ends up in HandleException.
				int wantedBytes = this._receivedResponse.Length-1;
				//Discard 1 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				transferResponseParameters = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,1,
					transferResponseParameters, 0, wantedBytes);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Write Data By Common Identifier
		/// </summary>
		/// <param name="commonId"></param>
		/// <param name="recordValue"></param>
		/// <returns></returns>
		public ScommHResult WriteDataByCommonIdentifier(
			ushort commonId,
			byte[] recordValue)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(commonId);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.WriteDataByCommonIdentifier);
				sendBuffer.AddRange(arrData_0);
				if(recordValue != null)
					sendBuffer.AddRange(recordValue);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Write Data By Local Identifier
		/// </summary>
		/// <param name="localId"></param>
		/// <param name="recordValue"></param>
		/// <returns></returns>
		public ScommHResult WriteDataByLocalIdentifier(
			byte localId,
			byte[] recordValue)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.WriteDataByLocalIdentifier);
				sendBuffer.Add(localId);
				if(recordValue != null)
					sendBuffer.AddRange(recordValue);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Write Memory By Address
		/// </summary>
		/// <param name="memoryAddress"></param>
		/// <param name="memorySize"></param>
		/// <param name="recordValue"></param>
		/// <returns></returns>
		public ScommHResult WriteMemoryByAddress(
			uint memoryAddress,
			byte memorySize,
			byte[] recordValue)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			try
			{
				byte[] arrData_0 = BitConverter.GetBytes(memoryAddress);
				// The address is encoded as in ReadMemoryByAddress: 3 bytes, big-endian, and the
				// top byte is dropped. The record bytes follow memorySize and are not checked
				// against it.
				Array.Resize(ref arrData_0, 3/*size in bytes*/);
				Array.Reverse(arrData_0);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.WriteMemoryByAddress);
				sendBuffer.AddRange(arrData_0);
				sendBuffer.Add(memorySize);
				if(recordValue != null)
					sendBuffer.AddRange(recordValue);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}
		
		/// <summary>
		/// Read Diagnostic Event Codes By Status
		/// </summary>
		/// <param name="statusOfDec"></param>
		/// <param name="groupOfDec"></param>
		/// <param name="numberOfDec"></param>
		/// <param name="listOfDecAndStatus"></param>
		/// <returns></returns>
		public ScommHResult ReadDiagnosticEventCodesByStatus(
			byte statusOfDec,
			ushort groupOfDec,
			out byte numberOfDec,
			out DecAndStatus[] listOfDecAndStatus)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			// The count defaults to 0xff, as in the DTC reader, so a failed exchange can be told
			// apart from an ECU that reported 0.
			numberOfDec = 0xff;
			listOfDecAndStatus = new DecAndStatus[0];
			try
			{
				byte[] arrData_0 = new byte[0];

				byte[] arrData_1 = BitConverter.GetBytes(groupOfDec);
				Array.Reverse(arrData_1);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadDiagnosticEventCodesByStatus);
				sendBuffer.Add(statusOfDec);
				sendBuffer.AddRange(arrData_1);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				if(this._receivedResponse.Length < 2)
				{
					string message = "Not enough data received from the " +
						"ECU.";
					exc.Message = message;
					exc.ErrorGroup = ErrorGroup.Ecu;
					exc.ErrorAction = ErrorAction.NoAction;
					return ScommHResult.EN_ECU_NOT_ENOUGH_DATA;
				}

				int wantedBytes = this._receivedResponse.Length-2;
				arrData_0= new byte[wantedBytes];
				numberOfDec = this._receivedResponse[1];
				//Discard 2 first bytes (response id and numberOfDec).
				//Copy the rest of the _receivedResponse buffer....
				Buffer.BlockCopy(this._receivedResponse, 2, arrData_0, 0,
					wantedBytes);

				List<DecAndStatus> tmpList = new List<DecAndStatus>();
				int index = 0;
				// The entry layout matches the DTC reader: a 2-byte big-endian code and a status
				// byte, with a trailing partial entry dropped.
				do
				{
					if((index+1) >= arrData_0.Length)
						break;

					byte[] tmpBytes = new byte[2];

					DecAndStatus tmpStruct = new DecAndStatus();

					System.Array.Copy(arrData_0, index, tmpBytes, 0, tmpBytes.Length);
					tmpStruct.DecNumber = (ushort)(tmpBytes[0]<<8 | tmpBytes[1]);
					index+=2;

					if(index >= arrData_0.Length)
						break;

					tmpStruct.StatusOfDec = arrData_0[index];
					index+=1;

					tmpList.Add(tmpStruct);
				} while(index < arrData_0.Length);

				listOfDecAndStatus = tmpList.ToArray();

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}
		
		/// <summary>
		/// Read Status Of Diagnostic Event Codes
		/// </summary>
		/// <param name="groupOfDec"></param>
		/// <param name="numberOfDec"></param>
		/// <param name="listOfDecInfo"></param>
		/// <returns></returns>
		public ScommHResult ReadStatusOfDiagnosticEventCodes(
			ushort groupOfDec,
			out byte numberOfDec,
			out DecInfo[] listOfDecInfo)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			numberOfDec = 0x00;
			listOfDecInfo = new DecInfo[0];
			try
			{
				byte[] arrData_0 = new byte[0];

				byte[] arrData_1 = BitConverter.GetBytes(groupOfDec);
				Array.Reverse(arrData_1);

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadStatusOfDiagnosticEventCodes);
				sendBuffer.AddRange(arrData_1);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				if(this._receivedResponse.Length < 2)
				{
					string message = "Not enough data received from the " +
						"ECU.";
					exc.Message = message;
					exc.ErrorGroup = ErrorGroup.Ecu;
					exc.ErrorAction = ErrorAction.NoAction;
					return ScommHResult.EN_ECU_NOT_ENOUGH_DATA;
				}

				int wantedBytes = this._receivedResponse.Length-2;
				arrData_0= new byte[wantedBytes];
				numberOfDec = this._receivedResponse[1];
				//Discard 2 first bytes (response id and numberOfDec).
				//Copy the rest of the _receivedResponse buffer....
				Buffer.BlockCopy(this._receivedResponse, 2, arrData_0, 0,
					wantedBytes);

				List<DecInfo> tmpList = new List<DecInfo>();
				int index = 0;
				do
				{
					if((index+1) >= arrData_0.Length)
						break;

					byte[] tmpBytes = new byte[2];

					DecInfo tmpStruct = new DecInfo();

					System.Array.Copy(arrData_0, index, tmpBytes, 0, tmpBytes.Length);
					// The supplier block size comes from the same rule as for DTCs. For example, 9
					// data bytes with 3 codes give (9 - 9) / 3 = 0, so no supplier bytes are
					// taken.
					int pieceSize = (arrData_0.Length - (numberOfDec * 3)) / numberOfDec;
					tmpStruct.DecNumber = (ushort)(tmpBytes[0]<<8 | tmpBytes[1]);
					index+=2;

					if(index >= arrData_0.Length)
						break;

					tmpStruct.StatusOfDec = arrData_0[index];
					index+=1;

					if(pieceSize > 0 && index >= arrData_0.Length)
						break;

					tmpStruct.SupplierData = new byte[pieceSize];
					System.Buffer.BlockCopy(arrData_0, index, tmpStruct.SupplierData, 0, pieceSize);
					index+=pieceSize;
					

					tmpList.Add(tmpStruct);
				} while(index < arrData_0.Length);

				listOfDecInfo = tmpList.ToArray();

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}

		/// <summary>
		/// Reads event code data without extra frame data.
		/// </summary>
		/// <param name="eventCodeNumber">Identifies which event code shall be retrieved.
		/// From the enhanced emission system we have a reference to the ISO document
		/// ISO/DIS 15031-5, section A.2.3.</param>
		/// <param name="recordAccessMethodIdentifier">Reference to ISO/DIS 15031-5,
		/// section 7.1.6.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <returns></returns>
		public ScommHResult ReadEventCodeData(
			byte eventCodeNumber,
			byte recordAccessMethodIdentifier,
			out ushort recordIdentification)
		{
			byte[] eventCodeData= null;
			// -1 means no record identification is sent. The layout is the same as for freeze
			// frames.
			return this.ReadEventCodeDataInternal(
				eventCodeNumber, recordAccessMethodIdentifier, -1,
				out eventCodeData, 2, out recordIdentification);
		}

		/// <summary>
		/// Reads event code data without extra frame data.
		/// </summary>
		/// <param name="eventCodeNumber">Identifies which event code shall be retrieved.
		/// From the enhanced emission system we have a reference to the ISO document
		/// ISO/DIS 15031-5, section A.2.3.</param>
		/// <param name="recordAccessMethodIdentifier">Reference to ISO/DIS 15031-5,
		/// section 7.1.6.</param>
		/// <param name="eventCodeData">The actual event code data fetched from the ECU.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <returns></returns>
		public ScommHResult ReadEventCodeData(
			byte eventCodeNumber,
			byte recordAccessMethodIdentifier,
			out byte[] eventCodeData,
			out ushort recordIdentification)
		{
			recordIdentification = 0xffff;
			return this.ReadEventCodeDataInternal(
				eventCodeNumber, recordAccessMethodIdentifier, -1,
				out eventCodeData, 2, out recordIdentification);
		}

		/// <summary>
		/// Reads event code data with extra frame data.
		/// </summary>
		/// <param name="eventCodeNumber">Identifies which event code shall be retrieved. From
		/// the enhanced emission system we have a reference to the ISO document
		/// ISO/DIS 15031-5, section A.2.3.</param>
		/// <param name="recordAccessMethodIdentifier">Reference to ISO/DIS 15031-5, section 7.1.6.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <param name="eventCodeData">The actual event code data fetched from the ECU.</param>
		/// <returns></returns>
		public ScommHResult ReadEventCodeData(
			byte eventCodeNumber,
			byte recordAccessMethodIdentifier,
			byte recordIdentification,
			out byte[] eventCodeData)
		{
			ushort recordIdentificationOut = 0xffff;
			return this.ReadEventCodeDataInternal(
				eventCodeNumber, recordAccessMethodIdentifier, recordIdentification,
				out eventCodeData, 1, out recordIdentificationOut);
		}

		/// <summary>
		/// Reads event code data with extra frame data.
		/// </summary>
		/// <param name="eventCodeNumber">Identifies which event code shall be retrieved. From
		/// the enhanced emission system we have a reference to the ISO document
		/// ISO/DIS 15031-5, section A.2.3.</param>
		/// <param name="recordAccessMethodIdentifier">Reference to ISO/DIS 15031-5, section 7.1.6.</param>
		/// <param name="recordIdentification">The recordIdentification differs depending on
		/// the recordAccessMethodIdentifier used. It may for example be of parameter Id type
		/// or a synchronization reference.</param>
		/// <param name="eventCodeData">The actual event code data fetched from the ECU.</param>
		/// <returns></returns>
		public ScommHResult ReadEventCodeData(
			byte eventCodeNumber,
			byte recordAccessMethodIdentifier,
			ushort recordIdentification,
			out byte[] eventCodeData)
		{
			ushort recordIdentificationOut = 0xffff;
			return this.ReadEventCodeDataInternal(
				eventCodeNumber, recordAccessMethodIdentifier, (short)recordIdentification,
				out eventCodeData, 2, out recordIdentificationOut);
		}

		/// <summary>
		/// Read event code data
		/// </summary>
		/// <param name="eventCodeNumber"></param>
		/// <param name="recordAccessMethodIdentifier"></param>
		/// <param name="recordIdentification"></param>
		/// <param name="eventCodeData"></param>
		/// <param name="nrOfBytesInRecordIdentification"></param>
		/// <param name="recordIdentificationOut"></param>
		/// <returns></returns>
		public ScommHResult ReadEventCodeDataInternal(
			byte eventCodeNumber,
			byte recordAccessMethodIdentifier,
			short recordIdentification,
			out byte[] eventCodeData,
			ushort nrOfBytesInRecordIdentification,
			out ushort recordIdentificationOut)
		{
			SimpleExceptionThrower exc = new SimpleExceptionThrower();
            _receivedResponse = new byte[0];
			eventCodeData = new byte[0];
			recordIdentificationOut = 0xffff;
			try
			{
				byte[] arrData_0 = null;
				// The encoding here must follow the same rules as ReadFreezeFrameDataInternal: the
				// -1 marker, 1-byte truncation to the low byte, and high byte first.
				if(recordIdentification != -1)
				{
					arrData_0 = BitConverter.GetBytes(recordIdentification);
					if(nrOfBytesInRecordIdentification == 1)
						Array.Resize(ref arrData_0, 1);
					Array.Reverse(arrData_0);
				}

				//Build request
				List<byte> sendBuffer = new List<byte>();
				sendBuffer.Add((byte)Kwp2000ServiceId.ReadEventCodeData);
				sendBuffer.Add(eventCodeNumber);	
				sendBuffer.Add(recordAccessMethodIdentifier);
				if(recordIdentification != -1)
					sendBuffer.AddRange(arrData_0);
				byte[] requestData = sendBuffer.ToArray();

				//Send and Receive
				exc.HResult = this._defaultEcu.GeneralRequest(requestData, out this._receivedResponse);

				// The reply is parsed as for freeze frames: data starts at offset 2, and the
				// identification comes from the last two bytes.
				if(this._receivedResponse.Length < 3+nrOfBytesInRecordIdentification)
					return 0;	//No extra data in ECU response

				int wantedBytes = this._receivedResponse.Length-(3+nrOfBytesInRecordIdentification);
				//Skip the 2 first bytes,
				//Copy the rest of the _receivedResponse buffer....
				eventCodeData = new byte[wantedBytes];
				Buffer.BlockCopy(this._receivedResponse,2,
					eventCodeData, 0, wantedBytes);

				byte[] arrRecordIdentification = new byte[2];
				Buffer.BlockCopy(this._receivedResponse, this._receivedResponse.Length-2,
					arrRecordIdentification, 0, 2);
				byte a = arrRecordIdentification[0];
				byte b = arrRecordIdentification[1];
				recordIdentificationOut = (ushort)((a << 8) | b);

				return 0;
			}
			catch (HResultException hCommException)
			{
				this.ResetSourceMethod(hCommException);
				throw hCommException;
			}
			catch (Exception e)
			{
				return this.HandleException(e);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// This holds the raw reply of the most recent call, including its first byte. Each call
		/// resets it to an empty array before sending, so after a failed send it is empty, unless
		/// GeneralRequest assigned it first.
		/// </summary>
		public byte[] ReceivedResponse
		{
			get
			{
				return _receivedResponse;
			}
		}
		#endregion

		#region Reset error source method
		/// <summary>
		/// Reset the source method on the HResultException to the current.
		/// </summary>
		/// <param name="e">HResultException to correct.</param>
		/// <returns>Standard ScommHResult.</returns>
		protected virtual ScommHResult ResetSourceMethod(HResultException e)
		{
			// Frame 1 is the public method that caught the exception, so the exception reports the
			// service method the caller invoked, not this helper.
			StackFrame sfCaller = new StackFrame(1, false);
			e.SourceMethod = sfCaller.GetMethod().Name;
			// This method always throws, so control never returns to the caller's own throw
			// statement.
			throw e;
		}
		#endregion

		#region Handle exception
		/// <summary>
		/// Handle external exceptions
		/// </summary>
		/// <param name="e">The caught exception.</param>
		/// <returns></returns>
		protected virtual ScommHResult HandleException(Exception e)
		{
			#region Simple is success exception
			// A NoException signals a result, not a failure: its HResult is handed back as the
			// method's return value, and it is never traced or wrapped.
			Smapi.Libraries.Errors.NoException simpleSuccess =
				e as Smapi.Libraries.Errors.NoException;
			if(simpleSuccess != null)
				return simpleSuccess.HResult;
			#endregion

			string classType = this.GetType().Name;
			// Configuration.UsingExceptions selects how failures reach the caller: when set, every
			// other exception is rethrown in wrapped form; otherwise it is traced and
			// EN_FAIL is returned.
			if(Configuration.UsingExceptions)
			{
				// _disposed is true only when the constructor got a null ECU, so any failure in
				// that state is reported as use of a disposed object, whatever the original
				// exception was.
				if(this._disposed)
				{
					Smapi.Utils.Tracer.TraceOut(System.Diagnostics.TraceLevel.Error, "Using disposed object.", classType);
					// The original exception is kept as the inner exception, so its details
					// survive the wrapping.
					throw new ObjectDisposedException("Inner object is null (disposed) in "+classType+"object.", e);
				}
				else
				{
					Utils.Tracer.TraceOut(System.Diagnostics.TraceLevel.Error, e.Message);
					// Wrapping in HResultException means callers only have to catch one exception
					// type when UsingExceptions is set.
					throw new HResultException(e);
				}
			}
			else
			{
				if(this._disposed)
					Smapi.Utils.Tracer.TraceOut(
						System.Diagnostics.TraceLevel.Error, "Using disposed object.", classType);
				else
					Utils.Tracer.TraceOut(System.Diagnostics.TraceLevel.Error, e.Message);

				// With exceptions turned off, the out parameters keep the defaults the service
				// method set before its try block.
				return ScommHResult.EN_FAIL;
			}
		}
		#endregion
	}
	#endregion
}
