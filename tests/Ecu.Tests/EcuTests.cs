/*
 * Sets up a simulated vehicle once per process: it writes a resource file, points the ECU data
 * source at Ecu.xml, connects the session, and creates and starts one SdpServer per control unit.
 * The tests then reach the servers through the manager by CAN address. They check identification,
 * IO reading and writing, property groups and decimal places.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace Ecu.Tests
{
    /// <summary>
    /// One SdpServer per control unit of the simulated truck, created and started as the ECU
    /// component's server bridge does, over the shipped ECU database.
    /// </summary>
    public class EcuTests
    {
        /// <summary>
        /// One shared session whose vehicle units back every server; SopsReadTests runs this
        /// class's static constructor to reuse it.
        /// </summary>
        private static readonly Product Session = Product.CreateDefault();

        static EcuTests()
        {
            // The physical quantities and SCOMM error lists the ECU database refers to.
            string resources = Path.Combine(Path.GetTempPath(), "EcuResources" + Guid.NewGuid().ToString("N") + ".xml");
            // Each of the six quantities has only the unit u, with factor 1 and offset 0, so
            // values pass through unconverted.
            File.WriteAllText(resources, "<Resources>" +
                string.Concat(new[] { "NoUnit", "Ratio", "Voltage", "Time", "Speed", "RotationalSpeed" }.Select(q =>
                    "<PhysicalQuantity Name='" + q + "' NamePresentation='" + q + "' StandardUnit='u'><Unit Name='u' NamePresentation='u' Factor='1' Offset='0' /></PhysicalQuantity>")) +
                "<ExternalErrorCodeList Name='SCOMM' /><ExternalErrorCodeList Name='SCOMM_GROUP' /><InternalErrorCodeList Name='SCOMM' /></Resources>");
            ResourceFrameworkWrapper.FactoryWrapper.SetDataSource(resources);
            PropertiesHandler.CurrentSdp3ApplicationConfig.AppSettings.Settings.Add("ECUDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ecu.xml"));

            Session.ConnectToCan();
            var ready = new CountdownEvent(Session.Vehicle.Units.Count);
            foreach (ControlUnit unit in Session.Vehicle.Units)
            {
                // Every parameter is made an integer so the servers expose it as ISdpFpInt, which
                // the MaxSpeed cast below needs.
                foreach (Parameter parameter in unit.Parameters.Values)
                    parameter.Type = (ushort)FpType.Int;
                ISdpServer server = Ixrano.Sdp.Ecu.Factory.GetIBSManager().CreateSdpServer(CommonEcu(unit));
                // The countdown starts at the unit count and each server's WorkerReady takes one
                // off. The wait below ends when all are ready or after 10 seconds.
                server.WorkerReady += (sender, e) => ready.Signal();
                server.StartServerThread();
            }
            ready.Wait(10000);
        }

        private static unsafe IcsCommonEcu CommonEcu(ControlUnit unit)
        {
            // Allocates a native ICS_CommonECU over the session's view of the unit and marshals it
            // for CreateSdpServer.
            return IcsCommonEcu.Marshal((IntPtr)Objects.New<ICS_CommonECU>(Session.Ecu(unit)));
        }

        private static ISdpServer Server(string canAddress)
        {
            return Ixrano.Sdp.Ecu.Factory.GetIBSManager().GetSdpServer(canAddress);
        }

        [Fact]
        public void ManagerHoldsAServerPerControlUnitWithItsIdentification()
        {
            var manager = Ixrano.Sdp.Ecu.Factory.GetIBSManager();

            // Addresses are decimal strings of the unit bytes (0x17 is "23", 0x27 is "39"). They
            // sort as strings, so "3" falls between "23" and "39".
            Assert.Equal(new[] { "0", "23", "3", "39" }, manager.SdpServers.Select(s => s.CanAddress).OrderBy(a => a));
            Assert.Same(Server("23"), manager.GetSopsHolder(SopsHolder.ICL));
            // Creating a server for a unit that already has one returns the existing server, not a
            // second.
            Assert.Same(Server("0"), manager.CreateSdpServer(CommonEcu(Session.Vehicle.Unit(0x00))));
            ISdpServer ems = Server("0");
            Assert.Equal("EMS", ems.ServerName);
            Assert.Equal("1876543", ems.Identification.VehicleManSparePartNo);
            Assert.Equal("SN187654300", ems.Identification.EcuSerialNo);
            Assert.False(ems.IsInBoot);
        }

        [Fact]
        public void IoValueIsReadWrittenAndReset()
        {
            ISdpServer gms = Server("3");
            ControlUnit unit = Session.Vehicle.Unit(0x03);

            Assert.Equal("24.1", gms.IOHandling.ReadIO("SupplyVoltage").SdpUserData.UserData.Value);
            Assert.True(gms.IOHandling.ExistIo("Lamp", IoFunctions.Reset));
            Assert.False(gms.IOHandling.ExistIo("SupplyVoltage", IoFunctions.Write));
            Assert.Null(gms.IOHandling.ReadIO("NoSuchIo"));

            gms.IOHandling.UpdateIO("Lamp", "1");
            // UpdateIO reaches the unit asynchronously, so the test polls the simulated value for
            // up to 5 seconds before reading it back.
            Assert.True(SpinWait.SpinUntil(() => unit.IOs["Lamp"].Value == "1", 5000));
            Assert.Equal("1", gms.IOHandling.ReadIO("Lamp").SdpUserData.UserData.Value);

            gms.IOHandling.ResetIO("Lamp");
            Assert.True(SpinWait.SpinUntil(() => unit.IOs["Lamp"].Value == "0", 5000));
            Assert.Equal("0", gms.IOHandling.ReadIO("Lamp").SdpUserData.UserData.Value);
        }

        [Fact]
        public void PropertyGroupIsReadFromTheControlUnit()
        {
            var manager = Ixrano.Sdp.Ecu.Factory.GetIBSManager();
            // ReadProperties needs the manager's EcuSops, built here from a native product handle
            // over the session.
            manager.EcuSops = IcsProduct.Marshal(ProductHandle()).CreateSopsProduct();
            ISdpServer ems = Server("0");

            ems.PropertiesHandling.ReadProperties();

            Assert.False(ems.PropertiesHandling.SdpErrorInformation.HasError);
            IPropertyGroup speeds = ems.PropertiesHandling.PropertyGroups["Speeds"];
            Assert.Equal(new[] { "IdleSpeed", "MaxSpeed" }, speeds.Properties.Select(p => p.Resource.Name).OrderBy(n => n));
            var maxSpeed = (ISdpFpInt)((ISimpleProperty)ems.PropertiesHandling.Properties["MaxSpeed"]).SdpFp;
            Assert.Equal(90L, maxSpeed.Value);
            Assert.Equal(130L, maxSpeed.MaxValue);
        }

        [Fact]
        public unsafe void DecimalPlacesFollowTheResolution()
        {
            var parameter = new Parameter { Name = "Ratios", Value = "1.25,2.5", Resolution = "0.25", Type = (ushort)FpType.FloatVector };

            var ratios = new Ixrano.Sdp.Ecu.Enterprise.SdpFpDecimalVector(new IcsFp(Objects.New<sops.IEcu.IFp>(parameter), null, 0));

            // A resolution of 0.25 has two digits after the point, which gives two decimal places.
            Assert.Equal(2L, ratios.DecimalPlaces);
        }

        private static unsafe IntPtr ProductHandle()
        {
            return (IntPtr)Objects.New<ICS_Product>(Session);
        }
    }
}
