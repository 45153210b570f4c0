// Stand-in for the native SCOMM library (the raw KWP2000 request to one control unit that 046 Smapi's GeneralRequest hands on, the product's unlicensed session and its list of control units), not the product's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ScommNative
{
    public static class SmapiKwp
    {
        public const int NegativeResponse = 1;

        /// <summary>Answers a KWP2000 request from the unit's state. A negative answer (0x7F) comes
        /// back with NegativeResponse and the code in the ECU's error.</summary>
        public static int GeneralRequest(Ecu ecu, byte[] request, out byte[] response)
        {
            response = new byte[0];
            Product product = ecu.Product;
            ControlUnit unit = ecu.Unit;
            if (!product.ConnectedToCan)
                return Fail(ecu, Result.NotAllowedWhenDisconnectedFromCan, "Not connected to CAN", ErrorGroup.Scomm, 0);
            if (product.Vehicle != unit.Vehicle || !unit.Vehicle.IgnitionOn)
                return Fail(ecu, Result.EcuNoResponse, unit.Name + " does not answer", ErrorGroup.Ecu, 0);
            if (request == null || request.Length == 0)
                return Fail(ecu, Result.InvalidArg, "Empty request", ErrorGroup.Kwp, 0);
            byte sid = request[0];
            List<byte> answer = new List<byte> { (byte)(sid + 0x40) };
            switch (sid)
            {
                case 0x3E: // TesterPresent
                    break;
                case 0x1A: // ReadECUIdentification: option 0x87 part number, 0x8C serial number, 0x90 VIN
                    if (request.Length != 2)
                        return Negative(ecu, sid, 0x13, out response);
                    string text = request[1] == 0x87 ? unit.Identity.VehicleManSparePartNo
                        : request[1] == 0x8C ? unit.Identity.EcuSerialNo
                        : request[1] == 0x90 ? unit.Identity.VehicleIdNo : null;
                    if (text == null)
                        return Negative(ecu, sid, 0x31, out response);
                    answer.Add(request[1]);
                    answer.AddRange(Encoding.ASCII.GetBytes(text));
                    break;
                case 0x21: // ReadDataByLocalIdentifier: the unit's values in order, from 0x01
                    List<UserData> values = unit.Values.Values.ToList();
                    if (request.Length != 2)
                        return Negative(ecu, sid, 0x13, out response);
                    if (request[1] == 0 || request[1] > values.Count)
                        return Negative(ecu, sid, 0x31, out response);
                    answer.Add(request[1]);
                    answer.AddRange(values[request[1] - 1].RawData);
                    break;
                case 0x18: // ReadDiagnosticTroubleCodesByStatus: status 0x00 stored, 0x01 active only
                    if (request.Length != 4)
                        return Negative(ecu, sid, 0x13, out response);
                    AddFaultCodes(answer, unit.FaultCodes.Where(f => request[1] == 0 || f.Active).ToList());
                    break;
                case 0x17: // ReadStatusOfDiagnosticTroubleCodes: group 0xFF00 all codes, else the one code
                    if (request.Length != 3)
                        return Negative(ecu, sid, 0x13, out response);
                    int group = request[1] << 8 | request[2];
                    AddFaultCodes(answer, unit.FaultCodes.Where(f => group == 0xFF00 || f.Code == group).ToList());
                    break;
                case 0x14: // ClearDiagnosticInformation
                    if (request.Length != 3)
                        return Negative(ecu, sid, 0x13, out response);
                    unit.FaultCodes.Clear();
                    answer.Add(request[1]);
                    answer.Add(request[2]);
                    break;
                default:
                    return Negative(ecu, sid, 0x11, out response);
            }
            response = answer.ToArray();
            ecu.LastError = ErrorInfo.None;
            return Result.Ok;
        }

        /// <summary>The number of codes, then each code's two bytes and its status byte.</summary>
        private static void AddFaultCodes(List<byte> answer, List<FaultCode> codes)
        {
            answer.Add((byte)codes.Count);
            foreach (FaultCode code in codes)
            {
                answer.Add((byte)(code.Code >> 8));
                answer.Add((byte)code.Code);
                answer.Add((byte)(code.Active ? 0xE0 : 0x20));
            }
        }

        private static int Negative(Ecu ecu, byte sid, byte code, out byte[] response)
        {
            response = new byte[] { 0x7F, sid, code };
            return Fail(ecu, NegativeResponse, "Negative response", ErrorGroup.Kwp, code);
        }

        private static int Fail(Ecu ecu, int result, string what, ErrorGroup group, byte negativeResponse)
        {
            ecu.LastError = new ErrorInfo(result, what, group, ErrorAction.NoAction) { NegativeResponse = negativeResponse };
            return result;
        }

        /// <summary>The SCOMM class of a control unit's object: every simulated unit is a common ECU.</summary>
        public static string ClassName(Ecu ecu)
        {
            return "CS_CommonECU";
        }

        /// <summary>ICS_ProductFactory::CreateInstance: a session without an application, for the
        /// VCI and its configuration; application sessions go through the licence handling.</summary>
        public static Product CreateInstance(ProductFactory factory)
        {
            Product product = Product.CreateDefault();
            product.ApplicationSession = false;
            return product;
        }

        /// <summary>ICS_Product::ReadAllECUs: the SCOMM objects of every unit that answers on CAN;
        /// a session without an application is refused for want of a licence.</summary>
        public static int ReadAllEcus(Product product, out List<Ecu> ecus)
        {
            ecus = new List<Ecu>();
            if (!product.ApplicationSession)
            {
                product.LastError = new ErrorInfo(Result.LicenseNotUsable, "No valid SCOMM licence", ErrorGroup.Scomm, ErrorAction.NoAction);
                return product.LastError.Code;
            }
            if (!product.ConnectedToCan)
            {
                product.LastError = new ErrorInfo(Result.NotAllowedWhenDisconnectedFromCan, "Not connected to CAN", ErrorGroup.Scomm, ErrorAction.ConnectHw);
                return product.LastError.Code;
            }
            Vehicle vehicle = product.Vehicle;
            if (vehicle != null && vehicle.IgnitionOn)
                ecus.AddRange(vehicle.Units.Select(u => product.Ecu(u)));
            product.LastError = ErrorInfo.None;
            return ecus.Count == 0 ? Result.Missing : Result.Ok;
        }
    }
}
