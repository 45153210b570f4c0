namespace Smapi.Libraries.Kwp2000
{
    /// <summary>
    /// Request service identifiers of KWP2000 (ISO 14230-3). A positive response carries the
    /// request identifier plus 0x40. The three event-code (DEC) services are the maker's own and
    /// mirror the trouble-code services; they sit in the vehicle-manufacturer range 0xA0-0xB9 at
    /// the trouble-code identifier plus 0x90.
    /// </summary>
    internal enum Kwp2000ServiceId : byte
    {
        StartDiagnosticSession = 0x10,
        EcuReset = 0x11,
        ReadFreezeFrameData = 0x12,
        ClearDiagnosticInformation = 0x14,
        ReadStatusOfDiagnosticTroubleCodes = 0x17,
        ReadDiagnosticTroubleCodesByStatus = 0x18,
        ReadECUIdentification = 0x1A,
        ReadDataByLocalIdentifier = 0x21,
        ReadDataByCommonIdentifier = 0x22,
        ReadMemoryByAddress = 0x23,
        SecurityAccess = 0x27,
        DynamicallyDefineLocalIdentifier = 0x2C,
        WriteDataByCommonIdentifier = 0x2E,
        InputOutputControlByCommonIdentifier = 0x2F,
        InputOutputControlByLocalIdentifier = 0x30,
        StartRoutineByLocalIdentifier = 0x31,
        StopRoutineByLocalIdentifier = 0x32,
        RequestRoutineResultsByLocalIdentifier = 0x33,
        RequestDownload = 0x34,
        RequestUpload = 0x35,
        TransferData = 0x36,
        RequestTransferExit = 0x37,
        StartRoutineByAddress = 0x38,
        StopRoutineByAddress = 0x39,
        RequestRoutineResultsByAddress = 0x3A,
        WriteDataByLocalIdentifier = 0x3B,
        WriteMemoryByAddress = 0x3D,
        TesterPresent = 0x3E,
        ControlDTCSetting = 0x85,
        ReadEventCodeData = 0xA2,
        ReadStatusOfDiagnosticEventCodes = 0xA7,
        ReadDiagnosticEventCodesByStatus = 0xA8
    }
}
