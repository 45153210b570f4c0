/*
 * Tests SCOMM hardware handling through the HwManager singleton. Its static constructor writes a
 * config file and a copy of Resources.xml into a fresh temp folder and makes that folder the
 * current directory. It then creates one product and gives that product's hardware to HwManager.
 * Every test shares that product and the manager's VCI handler. That is why most tests select
 * channel 0 first, and why a test that changes the channel, the VCI list or communication puts it
 * back. The tests cover VCI discovery, connection, ping, supervision, held communication, licence
 * refusal at SCOMM initialization and error-code lookup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Ixrano.Sdp.CommunicationHandlerWrapper;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Scomm.Enterprise;
using Ixrano.Sdp.Scomm.Enterprise.Error;
using Ixrano.Sdp.Scomm.Hardware.Enterprise;
using Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils;
using Ixrano.Sdp.Scomm.Hardware.Facade;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;
using ConnectionType = Ixrano.Sdp.Scomm.Hardware.Facade.ConnectionType;

namespace Scomm.Tests
{
    /// <summary>
    /// 039 on the SCOMM stand-in: one product with a USB VCI (10001) and a wireless VCI (20002),
    /// handed to HwManager as the product start does after InitializeScomm.
    /// </summary>
    public unsafe class ScommTests
    {
        /// <summary>
        /// Shared by all tests; the supervision test removes and re-adds its USB VCI, and
        /// LocateCount builds up across uses.
        /// </summary>
        private static readonly Product SimulatedProduct;

        static ScommTests()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ScommTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources.xml"), Path.Combine(dir, "Resources.xml"));
            File.WriteAllText(Path.Combine(dir, "SDP3Application.config"),
                "<configuration><appSettings><add key=\"SCOMM_Datasource\" value=\"Resources.xml\"/><add key=\"DataSourceRootPath\" value=\"" + dir + "\"/>" +
                "<add key=\"SCOMM_ApplicationLayer\" value=\"false\"/><add key=\"SCOMM_TransportationLayer\" value=\"false\"/><add key=\"SCOMM_DataLayer\" value=\"false\"/>" +
                "<add key=\"LogFilePath\" value=\"\"/></appSettings></configuration>");
            // The config names Resources.xml without a folder, and the file is copied beside it;
            // switching to this folder lets files given by name be found there.
            Directory.SetCurrentDirectory(dir);

            SimulatedProduct = Product.CreateDefault();
            HwManager.Instance.IcsHardware = new IcsHardware(Objects.New<ICS_Hardware>(SimulatedProduct.Hardware));
        }

        private static IVCIHandler Handler
        {
            // Fetched from the manager on each use instead of cached, so each call goes to the
            // handler HwManager currently holds.
            get { return HwManager.Instance.GetVCIHandler(); }
        }

        [Fact]
        public void ListsAndLocatesVcis()
        {
            List<INetworkVci> found;
            HwManager.Instance.GetVCIConnectWirelessHandler().DiscoverNetworkVcisPlusFavorites(out found);

            // Discovery may also return favourites; exactly one entry must be active, and it is
            // the wireless VCI 20002.
            Assert.Equal("20002", Assert.Single(found.Where(v => v.IsActive)).SerialNumber);
            Handler.SetVCIChannel(0);
            Assert.Equal(ConnectionType.Local, Handler.GetConnectionType());
            Handler.LocateVCIHardware();
            // LocateCount must be exactly 1, so no other test may locate this VCI.
            Assert.Equal(1, SimulatedProduct.Hardware.UsbVcis[0].LocateCount);
        }

        [Fact]
        public void ConnectsToWirelessVciWithItsPasswordAndReadsItsInfo()
        {
            IVCIConnectWirelessHandler wireless = HwManager.Instance.GetVCIConnectWirelessHandler();
            List<INetworkVci> found;
            wireless.DiscoverNetworkVcisPlusFavorites(out found);
            INetworkVci vci = found.Single(v => v.IsActive);

            // With the wrong password, the callback receives an HwException rather than a Result,
            // and GetResultType maps it to the wrong-password result type.
            HwException refused = Assert.IsType<HwException>(ConnectAsTheMenuDoes(wireless, vci, "wrong"));
            Assert.Equal(ResultType.IDS_WRONG_NETWORK_VCI_CONNECTION_PASSWORD, wireless.GetResultType(refused));

            Assert.Equal(Result.Ok, ConnectAsTheMenuDoes(wireless, vci, "secret"));
            // Once connected, channel 1 is the wireless VCI, so the info read reports a remote
            // connection.
            Handler.SetVCIChannel(1);
            IVCIInfo info = Handler.GetVCIInfo();

            Assert.Equal("20002", info.SerialNumber);
            Assert.Equal(ConnectionType.Remote, info.VCIConnectionType);
            wireless.DisconnectNetworkVcis();
            // Disconnecting and going back to channel 0 leaves the shared handler as the other
            // tests expect it.
            Handler.SetVCIChannel(0);
        }

        /// <summary>NetworkVciViewModel.Connect's calls; the task then runs as the supervisor thread runs it.</summary>
        private static object ConnectAsTheMenuDoes(IVCIConnectWirelessHandler wireless, INetworkVci vci, string password)
        {
            object result = null;
            wireless.SetNetworkVCIConnectionPassword(vci, password);
            wireless.ConnectedTo = vci;
            // The callback stores whatever outcome it receives, either a Result or an exception
            // object.
            wireless.TryConnectToNetworkVciAsync(wireless.ConnectedTo, r => result = r);
            // DoTask runs the queued work on this thread, as the supervisor thread would. If the
            // callback has not run by then, the method returns null.
            new Ixrano.Sdp.Scomm.Hardware.Enterprise.VCISupervision.HwWorker().DoTask(HwManager.HwInfo);
            return result;
        }

        [Fact]
        public void PingReturnsTheRoundTripTime()
        {
            Handler.SetVCIChannel(0);

            // The ping must return the USB VCI's configured round trip, converted to uint.
            Assert.Equal((uint)SimulatedProduct.Hardware.UsbVcis[0].RoundTripMs, Handler.PingVCI(300));
        }

        [Fact]
        public void SupervisorReportsLostAndRecoveredVciConnection()
        {
            var messages = new BlockingCollection<ConnectionInfo>();
            // Every connection message published under "Hardware.ConnectionInfo" is queued, so
            // WaitFor can pick out the one it expects.
            EventManager.Event<GenericEventArgs<ConnectionInfo>>("Hardware.ConnectionInfo").Activated += (s, e) => messages.Add(e.Value);
            Handler.SetVCIChannel(0);
            IVCISupervisor supervisor = null;
            var started = new ManualResetEventSlim();
            var ui = new Thread(() =>
            {
                supervisor = HwManager.Instance.GetVCISupervisor();
                supervisor.StartVCISupervision();
                started.Set();
                // Supervision starts on its own thread, which then runs a dispatcher loop.
                // IsBackground keeps that thread from holding the process open.
                Dispatcher.Run();
            }) { IsBackground = true };
            ui.Start();
            started.Wait();
            // The one-second sleep gives the supervisor time to run before the VCI is pulled.
            Thread.Sleep(1000);

            var hw = (IHwHandler)Handler;
            Vci usb = SimulatedProduct.Hardware.UsbVcis[0];
            try
            {
                // Hardware calls are held while the VCI list changes and are resumed afterwards,
                // so the supervisor sees the change only through resumed calls.
                hw.StopHwCommunication();
                SimulatedProduct.Hardware.UsbVcis.Remove(usb);
                hw.ResumeHwCommunication();
                Assert.True(WaitFor(messages, ConnectionInfo.VCIConnectionLost));

                hw.StopHwCommunication();
                SimulatedProduct.Hardware.UsbVcis.Add(usb);
                hw.ResumeHwCommunication();
                Assert.True(WaitFor(messages, ConnectionInfo.VCIConnectionOk));
            }
            finally
            {
                supervisor.StopVCISupervision();
                // The USB VCI is put back even if an assert failed, because the other tests use
                // it.
                if (!SimulatedProduct.Hardware.UsbVcis.Contains(usb))
                    SimulatedProduct.Hardware.UsbVcis.Add(usb);
            }
        }

        private static bool WaitFor(BlockingCollection<ConnectionInfo> messages, ConnectionInfo expected)
        {
            ConnectionInfo message;
            // Each take waits up to 10 s and skips other messages, so false means 10 s passed with
            // no new message before the expected one arrived.
            while (messages.TryTake(out message, 10000))
            {
                if (message == expected)
                    return true;
            }
            return false;
        }

        [Fact]
        public void StoppedCommunicationHoldsHardwareCallsUntilItIsRestarted()
        {
            Handler.SetVCIChannel(0);
            ICommunication communication = CommunicationHandlerFactory.Instance.GetGlobalCommunicationSyncronizer();
            Task<short> call;
            // Communication is stopped with false, and NrOfVCIChannels is then called on a pool
            // thread, so the call is held rather than answered.
            communication.StopCommunication(false);
            try
            {
                call = Task.Run(() => Handler.NrOfVCIChannels());
                // Not finishing within 300 ms shows that the call is held.
                Assert.False(call.Wait(300));
            }
            finally
            {
                // Restarting in finally keeps a failed assert from leaving the shared synchronizer
                // stopped for later tests.
                communication.RestartCommunication();
            }
            // After the restart, the held call must complete within 5 s.
            Assert.True(call.Wait(5000));
        }

        [Fact]
        public void ScommInitializationIsRefusedWithoutAUsableLicence()
        {
            var licence = new IcsLicense(Objects.New<ICS_License>(new License("MIROTO")));

            var result = Manager.Instance.ScommProductHandler.InitializeScomm(licence);

            // A licence that cannot be used leaves SCOMM uninitialized and reports
            // LicenseNotUsable in the error information.
            Assert.False(Manager.Instance.ScommProductHandler.IsScommInitialized);
            Assert.Equal(Result.LicenseNotUsable, result.ScommErrorInformation.ErrorCode);
            // A null licence is not treated as a refusal; the call throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => Manager.Instance.ScommProductHandler.InitializeScomm(null));
        }

        [Fact]
        public void ScommErrorCodeIsTurnedIntoItsUserMessage()
        {
            // The error handler turns a SCOMM result into an entry with a user description and an
            // internal id; these two rows check one of each.
            Assert.Equal("The SCOMM licence cannot be used.", Manager.Instance.ErrorHandler.CheckError(Result.LicenseNotUsable).Description);
            Assert.Equal(InternalErrorId.ConditionsError, Manager.Instance.ErrorHandler.CheckError(Result.NotAllowedWhenDisconnectedFromCan).InternalId);
        }
    }
}
