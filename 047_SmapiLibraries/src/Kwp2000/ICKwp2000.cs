/*
 * Declares the KWP2000 diagnostic service set as methods that each return a ScommHResult status
 * and deliver reply data through out parameters. Overloads of one service differ only in whether
 * optional request bytes are sent and whether reply bytes are handed back. Some services depend on
 * call order: SecurityAccess first yields a seed and then takes a key, and RequestDownload or
 * RequestUpload opens a transfer that TransferData carries and RequestTransferExit closes.
 */
using Smapi.Errors;
using Smapi.Libraries.Kwp2000.Parameters;

namespace Smapi.Libraries.Kwp2000
{
    // --------------------------------------------------------------------------------------------
    public interface ICKwp2000
    {
        /// <summary>
        /// The group is a 16-bit value, so a whole DTC group can be named in one request.
        /// </summary>
        ScommHResult ClearDiagnosticInformation(ushort groupOfDiagnosticInformation);
        ScommHResult ControlDtcSetting(byte dtcSettingMode);
        /// <summary>
        /// One overload passes only a definition mode, and the other passes RecordData entries that
        /// describe the identifier's contents.
        /// </summary>
        ScommHResult DynamicallyDefineLocalIdentifier(byte localId, byte definitionMode);
        ScommHResult DynamicallyDefineLocalIdentifier(byte localId, RecordData[] recordData);
        ScommHResult EcuReset(byte resetMode);
        /// <summary>
        /// Same request as the single-argument form, but whatever status bytes the reply carries
        /// come back in resetStatus.
        /// </summary>
        ScommHResult EcuReset(byte resetMode, out byte[] resetStatus);
        /// <summary>
        /// These four overloads cover every combination of sending an extra control state and
        /// receiving one back; the LocalIdentifier set below repeats the pattern with a byte id.
        /// </summary>
        ScommHResult InputOutputControlByCommonIdentifier(ushort commonId, byte inputOutputControlParameter);
        ScommHResult InputOutputControlByCommonIdentifier(ushort commonId, byte inputOutputControlParameter, byte[] controlState);
        ScommHResult InputOutputControlByCommonIdentifier(ushort commonId, byte inputOutputControlParameter, out byte[] controlState);
        ScommHResult InputOutputControlByCommonIdentifier(ushort commonId, byte inputOutputControlParameter, byte[] controlStateRequest, out byte[] controlStateResponse);
        ScommHResult InputOutputControlByLocalIdentifier(byte localId, byte inputOutputControlParameter);
        ScommHResult InputOutputControlByLocalIdentifier(byte localId, byte inputOutputControlParameter, byte[] controlState);
        ScommHResult InputOutputControlByLocalIdentifier(byte localId, byte inputOutputControlParameter, out byte[] controlState);
        ScommHResult InputOutputControlByLocalIdentifier(byte localId, byte inputOutputControlParameter, byte[] controlStateRequest, out byte[] controlStateResponse);
        /// <summary>
        /// Common identifiers are 16-bit, while local identifiers in the next method are 8-bit.
        /// </summary>
        ScommHResult ReadDataByCommonIdentifier(ushort commonId, out byte[] recordValue);
        ScommHResult ReadDataByLocalIdentifier(byte localId, out byte[] recordValue);
        /// <summary>
        /// numberOfDtc is a byte, so the reported count can express at most 255 codes.
        /// </summary>
        ScommHResult ReadDiagnosticTroubleCodesByStatus(byte statusOfDtcRequest, ushort groupOfDtc, out byte numberOfDtc, out DtcAndStatus[] listOfDtcAndStatus);
        ScommHResult ReadEcuIdentification(byte identificationOption, out byte[] identificationRecordValue);
        /// <summary>
        /// A byte constant in 0..255 binds to the byte recordIdentification overload, because byte
        /// converts implicitly to ushort but not back. For example, passing 3 selects that
        /// overload, and reaching the ushort overload takes a ushort variable or a constant such as
        /// 0x0100.
        /// </summary>
        ScommHResult ReadFreezeFrameData(byte freezeFrameNumber, byte recordAccessMethodIdentifier, out ushort recordIdentification);
        ScommHResult ReadFreezeFrameData(byte freezeFrameNumber, byte recordAccessMethodIdentifier, out byte[] freezeFrameData, out ushort recordIdentification);
        ScommHResult ReadFreezeFrameData(byte freezeFrameNumber, byte recordAccessMethodIdentifier, byte recordIdentification, out byte[] freezeframeData);
        ScommHResult ReadFreezeFrameData(byte freezeFrameNumber, byte recordAccessMethodIdentifier, ushort recordIdentification, out byte[] freezeFrameData);
        /// <summary>
        /// memorySize is a byte, so one read covers at most 255 bytes.
        /// </summary>
        ScommHResult ReadMemoryByAddress(uint memoryAddress, byte memorySize, out byte[] recordValue);
        ScommHResult ReadStatusOfDiagnosticTroubleCodes(ushort groupOfDtc, out byte numberOfDtc, out DtcInfo[] listOfDtcInfo);
        /// <summary>
        /// The reply's transfer parameter is one byte, unlike the byte arrays TransferData
        /// exchanges.
        /// </summary>
        ScommHResult RequestDownload(uint memoryAddress, byte dataFormatIdentifier, uint uncompressedMemorySize, out byte transferResponseParameter);
        ScommHResult RequestRoutineResultsByAddress(uint routineAddress, out byte[] routineResults);
        ScommHResult RequestRoutineResultsByLocalIdentifier(byte localId, out byte[] routineResults);
        /// <summary>
        /// The four overloads cover every combination of sending request parameters and receiving
        /// response parameters when closing a transfer.
        /// </summary>
        ScommHResult RequestTransferExit();
        ScommHResult RequestTransferExit(byte[] transferRequestParameter);
        ScommHResult RequestTransferExit(out byte[] transferResponseParameter);
        ScommHResult RequestTransferExit(byte[] transferRequestParameter, out byte[] transferResponseParameter);
        ScommHResult RequestUpload(uint memoryAddress, byte dataFormatIdentifier, uint uncompressedMemorySize, out byte transferResponseParameter);
        /// <summary>
        /// Calling this overload requests a seed from the ECU, and the key overload below must
        /// follow it with a key derived from that seed.
        /// </summary>
        ScommHResult SecurityAccess(byte accessMode, out byte[] seed);
        ScommHResult SecurityAccess(byte accessMode, byte[] key);
        ScommHResult StartDiagnosticSession(byte diagnosticSession);
        /// <summary>
        /// Each start and stop routine group, by address or by local id, has four overloads with
        /// optional option bytes out and optional status bytes back.
        /// </summary>
        ScommHResult StartRoutineByAddress(uint routineAddress);
        ScommHResult StartRoutineByAddress(uint routineAddress, byte[] routineEntryOption);
        ScommHResult StartRoutineByAddress(uint routineAddress, out byte[] routineEntryStatus);
        ScommHResult StartRoutineByAddress(uint routineAddress, byte[] routineEntryOption, out byte[] routineEntryStatus);
        ScommHResult StartRoutineByLocalIdentifier(byte localId);
        ScommHResult StartRoutineByLocalIdentifier(byte localId, byte[] routineEntryOption);
        ScommHResult StartRoutineByLocalIdentifier(byte localId, out byte[] routineEntryStatus);
        ScommHResult StartRoutineByLocalIdentifier(byte localId, byte[] routineEntryOption, out byte[] routineEntryStatus);
        ScommHResult StopRoutineByAddress(uint routineAddress);
        ScommHResult StopRoutineByAddress(uint routineAddress, byte[] routineExitOption);
        ScommHResult StopRoutineByAddress(uint routineAddress, out byte[] routineExitStatus);
        ScommHResult StopRoutineByAddress(uint routineAddress, byte[] routineExitOption, out byte[] routineExitStatus);
        ScommHResult StopRoutineByLocalIdentifier(byte localId);
        ScommHResult StopRoutineByLocalIdentifier(byte localId, byte[] routineExitOption);
        ScommHResult StopRoutineByLocalIdentifier(byte localId, out byte[] routineExitStatus);
        ScommHResult StopRoutineByLocalIdentifier(byte localId, byte[] routineExitOption, out byte[] routineExitStatus);
        ScommHResult TesterPresent();
        /// <summary>
        /// The byte argument controls whether the ECU is asked to answer; the parameterless form
        /// uses the default request.
        /// </summary>
        ScommHResult TesterPresent(byte responseRequired);
        /// <summary>
        /// The three overloads allow sending data, receiving data, or both within an open download
        /// or upload.
        /// </summary>
        ScommHResult TransferData(byte[] transferRequestParameter);
        ScommHResult TransferData(out byte[] transferResponseParameter);
        ScommHResult TransferData(byte[] transferRequestParameter, out byte[] transferResponseParameter);
        ScommHResult WriteDataByCommonIdentifier(ushort commonId, byte[] recordValue);
        ScommHResult WriteDataByLocalIdentifier(byte localId, byte[] recordValue);
        /// <summary>
        /// memorySize is passed apart from recordValue, so the interface leaves checking their
        /// agreement to the implementation.
        /// </summary>
        ScommHResult WriteMemoryByAddress(uint memoryAddress, byte memorySize, byte[] recordValue);
        /// <summary>
        /// The event-code methods mirror the DTC methods above, with the same count, group, and
        /// record-identification overload patterns.
        /// </summary>
        ScommHResult ReadDiagnosticEventCodesByStatus(byte statusOfDec, ushort groupOfDec, out byte numberOfDec, out DecAndStatus[] listOfDecAndStatus);
        ScommHResult ReadStatusOfDiagnosticEventCodes(ushort groupOfDec, out byte numberOfDec, out DecInfo[] listOfDecInfo);
        ScommHResult ReadEventCodeData(byte eventCodeNumber, byte recordAccessMethodIdentifier, out ushort recordIdentification);
        ScommHResult ReadEventCodeData(byte eventCodeNumber, byte recordAccessMethodIdentifier, out byte[] eventCodeData, out ushort recordIdentification);
        ScommHResult ReadEventCodeData(byte eventCodeNumber, byte recordAccessMethodIdentifier, byte recordIdentification, out byte[] eventCodeData);
        ScommHResult ReadEventCodeData(byte eventCodeNumber, byte recordAccessMethodIdentifier, ushort recordIdentification, out byte[] eventCodeData);
        /// <summary>
        /// This is a read-only byte array and the only member of the interface that is not a
        /// service call.
        /// </summary>
        byte[] ReceivedResponse { get; }

    }
}
