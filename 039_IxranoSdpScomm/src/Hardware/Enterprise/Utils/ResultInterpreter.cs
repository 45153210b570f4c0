/*
 * Turns the return code of an optional HwException into a ResultType. A null exception counts as
 * success and yields S_OK. A code listed in the switch maps to its own ResultType, and any other
 * code yields S_FAIL.
 */
namespace Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils
{
    internal class ResultInterpreter
    {
        public ResultType Interpret(HwException he)
        {
            var result = ResultType.S_OK;

            if (he != null)
            {
                int returnCode = he.ReturnCode;

                // The int is cast to uint so that negative return codes keep their bit pattern and
                // can match the hexadecimal case constants, which are larger than int.MaxValue.
                switch ((uint)returnCode)
                {
                    case 0u:
                        result = ResultType.S_OK;
                        break;
                    case 0xE00000ADu:
                        result = ResultType.IDS_CAN_INTERFACE_NOT_AVAILABLE;
                        break;
                    case 0xE00000AEu:
                        result = ResultType.IDS_WRONG_NETWORK_VCI_CONNECTION_PASSWORD;
                        break;
                    case 0xE00000AFu:
                        result = ResultType.IDS_COULD_NOT_LOAD_AND_SETUP_KVRLIB;
                        break;
                    case 0xE00000B0u:
                        result = ResultType.IDS_TOO_MANY_STORED_NETWORK_VCIS;
                        break;
                    case 0xE00000B1u:
                        result = ResultType.IDS_UNABLE_TO_CONNECT_TO_NETWORK_VCI;
                        break;
                    case 0xE00000C2u:
                        result = ResultType.IDS_NETWORK_VCI_SERVICE_NOT_RUNNING;
                        break;
                    default:
                        result = ResultType.S_FAIL;
                        break;
                }
            }

            return result;
        }
    }
}
