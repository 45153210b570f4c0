// Stand-in for the native SCOMM library (the result codes it answers with; values as 046 ScommHResult lists them), not the product's code.
namespace ScommNative
{
    public static class Result
    {
        public const int Ok = 0;
        public const int Missing = 2;
        public const int Fail = -2147467259;
        public const int InvalidArg = -2147024809;
        public const int UsbKeyError = -530579455;
        public const int VciError = -530579453;
        public const int VciCanPower = -530579452;
        public const int VciCanFrame = -530579451;
        public const int NoDeviceConnected = -531627759;
        public const int Timeout = -531627755;
        public const int EcuNoResponse = -531627520;
        public const int LicenseNotUsable = -536870734;
        public const int UnableToConnectToNetworkVci = -536870735;
        public const int TooManyStoredNetworkVcis = -536870736;
        public const int WrongNetworkVciPassword = -536870738;
        public const int CanInterfaceNotAvailable = -536870739;
        public const int NotAllowedWhenDisconnectedFromCan = -536870740;
        public const int NotAllowedWhenConnectedToCan = -536870759;
        public const int NotSupportedInDemoMode = -536870743;
        public const int EcuIdValueError = -536870751;
    }

    /// <summary>Error groups and actions as the library reports them with an error.</summary>
    public enum ErrorGroup { Scomm, Kwp, DataBase, Application, Ecu, Vci2, UsbKey, Psm, Sops }
    public enum ErrorAction { NoAction, Reinstall, ConnectHw, Retry }
}
