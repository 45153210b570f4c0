/*
 * Lists internal error codes with explicit values from 0 to 26 and no gaps, so each code converts
 * to and from an int unchanged.
 */
namespace Ixrano.Sdp.Scomm.Enterprise.Error
{
    public enum InternalErrorId
    {
        /// <summary>
        /// CommandOk is 0, which is also the value of an InternalErrorId field that was never set.
        /// </summary>
        CommandOk = 0,
        NoInformationRetrieved = 1,
        ServerIncompatibleWithSops = 2,
        SopsCorrupt = 3,
        ServerConfigCorrupt = 4,
        UnknownEcuFamily = 5,
        UnknownEcu = 6,
        OldInstallation = 7,
        ErrorInInstallation = 8,
        Missing24VSupply = 9,
        HwError = 10,
        VciError = 11,
        EcuError = 12,
        UsbKeyError = 13,
        UsbKeyBlocked = 14,
        ConditionsError = 15,
        ServerBusy = 16,
        EcuSpecificError = 17,
        InternalSwError = 18,
        NotImplOnServer = 19,
        UnknownError = 20,
        SystemspecificNodescription = 21,
        PsmError = 22,
        SopsError = 23,
        SopsEmpty = 24,
        InvalidUserArg = 25,
        /// <summary>
        /// CommandNok is the last value, so new codes added after 26 leave all existing numbers
        /// unchanged.
        /// </summary>
        CommandNok = 26
    }
}
