/*
 * Wraps a native ECU object, passed as a pointer inside event arguments, to report how many
 * servers it has, to gather one server's identification texts with localized labels, and to
 * forward a print request. Each query stores the pointer it receives in _ecu.
 * PrintEcuSpecificationDescription therefore acts on whatever ECU the most recent query passed in,
 * so a query must run before printing.
 */
using System;
using Ixrano.Sdp.EventBroker;
using NU = Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// The wrapper class for the ECU specification description
    /// </summary>
    public class ECUSpecDescModelWrapper : NU.ModelWrapper
    {
        private unsafe lh.LogHandlerFactory* _lhf;
        private unsafe lh.ILogHandler* _lh;

        /// <summary>
        /// Last ECU pointer received; each query overwrites it and the print call reads it.
        /// </summary>
        private unsafe ecu.IECU* _ecu;

        /// <summary>
        /// The number of servers of the control unit selected in the product.
        /// </summary>
        public unsafe int GetNumberOfServers(GenericEventArgs<IntPtr> e)
        {
            _ecu = (ecu.IECU*)e.Value.ToPointer();
            return Module1.GetNumberOfServers(_ecu);
        }

        /// <summary>
        /// The identification of the server at this index of the selected control unit, with its
        /// localized labels.
        /// </summary>
        public unsafe ECUSpecificationInfo ECUSpecificationSelectionChanged(object sender, GenericEventArgs<IntPtr> e, int index)
        {
            _ecu = (ecu.IECU*)e.Value.ToPointer();
            // The index goes to the native lookup as given, so callers pick it using the count
            // that GetNumberOfServers returns.
            void* server = Module1.GetEcuServer(_ecu, index);
            ECUSpecificationInfo info = new ECUSpecificationInfo();
            // Each label comes from localized resource text, and each value is read from the
            // server by its own key. Some keys differ from the field names: SystemNameOrEngineType
            // fills SystemNameTextDescription and ECUManufactoringSerialNo fills EcuSerialNo.
            info.CompleteNoText = ECUDescModelWrapper.Text("CompleteNoText");
            info.VehicleManSparePartNo = Module1.GetServerText(server, "VehicleManSparePartNo");
            info.SystemNameText = ECUDescModelWrapper.Text("SystemNameText");
            info.SystemNameTextDescription = Module1.GetServerText(server, "SystemNameOrEngineType");
            info.EngineNumberText = ECUDescModelWrapper.Text("EngineNumberText");
            info.EngineNumber = Module1.GetServerText(server, "EngineNumber");
            info.SystemSuppECUswNoText = ECUDescModelWrapper.Text("SystemSuppECUswNoText");
            info.SystemSuppECUswNo = Module1.GetServerText(server, "SystemSuppECUswNo");
            info.VinText = ECUDescModelWrapper.Text("VinText");
            info.VehicleIdNo = Module1.GetServerText(server, "VehicleIdNo");
            info.EcuSerialNoText = ECUDescModelWrapper.Text("EcuSerialNoText");
            info.EcuSerialNo = Module1.GetServerText(server, "ECUManufactoringSerialNo");
            // Properties is the only value here that has no matching label.
            info.Properties = Module1.GetServerText(server, "Properties");
            info.VehicleManECUhwNoText = ECUDescModelWrapper.Text("VehicleManECUhwNoText");
            info.VehicleManECUhwNo = Module1.GetServerText(server, "VehicleManECUhwNo");
            info.VehicleManECUswNoText = ECUDescModelWrapper.Text("VehicleManECUswNoText");
            info.VehicleManECUswNo = Module1.GetServerText(server, "VehicleManECUswNo");
            info.VehicleManECUswVerNoText = ECUDescModelWrapper.Text("VehicleManECUswVerNoText");
            info.VehicleManECUswVerNo = Module1.GetServerText(server, "VehicleManECUswVerNo");
            info.SystemSuppECUswVerNoText = ECUDescModelWrapper.Text("SystemSuppECUswVerNoText");
            info.SystemSuppECUswVerNo = Module1.GetServerText(server, "SystemSuppECUswVerNo");
            return info;
        }

        public unsafe void PrintEcuSpecificationDescription()
        {
            // Uses the ECU from the latest query together with the _receiver value.
            Module1.PrintEcuSpecificationDescription((void*)_receiver, _ecu);
        }
    }

    /// <summary>
    /// Members take the underlying values 0, 1 and 2 in declared order.
    /// </summary>
    public enum PropertyStatus
    {
        Changed,
        Unchanged,
        Programmed
    }
}
