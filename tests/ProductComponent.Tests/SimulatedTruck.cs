using System;
using System.IO;
using System.Linq;
using System.Threading;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace ProductComponent.Tests
{
    /// <summary>
    /// The resource databases the product and ECU components read: the shipped Product and ECU
    /// databases, the physical quantities they name and empty SCOMM error code lists; and the
    /// simulated truck connected over CAN, with an SdpServer per control unit.
    /// </summary>
    [CollectionDefinition("SimulatedTruck")]
    public class SimulatedTruck : ICollectionFixture<SimulatedTruck>
    {
        public SimulatedTruck()
        {
            var settings = PropertiesHandler.CurrentSdp3ApplicationConfig.AppSettings.Settings;
            string measurement = Path.Combine(Path.GetTempPath(), "PcMeasurement" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(measurement, "<Resources>" + string.Concat(new[] { "NoUnit:-", "Ratio:%", "Voltage:V", "Time:h", "Speed:km/h", "RotationalSpeed:rpm", "EngineSpeed:rpm" }.Select(q =>
                "<PhysicalQuantity Name='" + q.Split(':')[0] + "' NamePresentation='" + q.Split(':')[0] + "' StandardUnit='" + q.Split(':')[1] + "'><Unit Name='" + q.Split(':')[1] + "' NamePresentation='" + q.Split(':')[1] + "' Factor='1' Offset='0' /></PhysicalQuantity>")) + "</Resources>");
            string scomm = Path.Combine(Path.GetTempPath(), "PcScomm" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(scomm, "<Resources><ExternalErrorCodeList Name='SCOMM' /><ExternalErrorCodeList Name='SCOMM_GROUP' /><InternalErrorCodeList Name='SCOMM' /></Resources>");
            settings.Add("Measurement_Datasource", measurement);
            settings.Add("SCOMM_Datasource", scomm);
            settings.Add("ECUDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ecu.xml"));
            settings.Add("ProductDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Product.xml"));
            Ixrano.Sdp.Measurement.Factory.GetIBSManager().CreatePhysicalQuantity();
        }

        /// <summary>The default truck connected, each unit with a started server in place of any earlier one.</summary>
        public static unsafe ScommNative.Product Connect()
        {
            var session = ScommNative.Product.CreateDefault();
            session.ConnectToCan();
            IBSEcu manager = Ixrano.Sdp.Ecu.Factory.GetIBSManager();
            foreach (ISdpServer old in manager.SdpServers.ToList())
                manager.Release(old);
            var ready = new CountdownEvent(session.Vehicle.Units.Count);
            foreach (ControlUnit unit in session.Vehicle.Units)
            {
                ISdpServer server = manager.CreateSdpServer(IcsCommonEcu.Marshal((IntPtr)Objects.New<ICS_CommonECU>(session.Ecu(unit))));
                server.WorkerReady += (sender, e) => ready.Signal();
                server.StartServerThread();
            }
            ready.Wait(10000);
            return session;
        }
    }
}
