/*
 * Result codes with explicit values from 0 to 7. S_OK is 0, which is the enum's default, and the
 * IDS_ entries follow S_FAIL.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils
{
    public enum ResultType
    {
        S_OK = 0,
        S_FAIL = 1,
        IDS_CAN_INTERFACE_NOT_AVAILABLE = 2,
        IDS_WRONG_NETWORK_VCI_CONNECTION_PASSWORD = 3,
        IDS_COULD_NOT_LOAD_AND_SETUP_KVRLIB = 4,
        IDS_TOO_MANY_STORED_NETWORK_VCIS = 5,
        IDS_UNABLE_TO_CONNECT_TO_NETWORK_VCI = 6,
        IDS_NETWORK_VCI_SERVICE_NOT_RUNNING = 7
    }
}
