/*
 * Builds one server for the simulated unit at 0x03 and drives IO reading and activation through
 * the ECU component's ManagedFactory. The static constructor sets the resource and ECU data
 * sources and connects the session. It then wraps the unit's native ECU in a server bridge and
 * places a GCHandle to that bridge in an unmanaged block, which the factory marshals as IServer.
 * IOMeasurementTests reuses this setup.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Ixrano.Sdp;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;
using EnterpriseServer = Ixrano.Sdp.EcuWrapper.Enterprise.Server;

namespace EcuComponent.Tests
{
    /// <summary>
    /// Live IO reading and activation through the ECU component's readers and its server bridge to
    /// the SDP server of a simulated control unit. The test stands in for the native server, which
    /// keeps the handle of its bridge at offset 8.
    /// </summary>
    public class IOTests
    {
        /// <summary>
        /// Shared with IOMeasurementTests: Gms is the unit at address 0x03 and GmsServer its
        /// marshalled server.
        /// </summary>
        internal static readonly Product Session = Product.CreateDefault();
        internal static readonly ControlUnit Gms;
        internal static readonly IServer GmsServer;

        static unsafe IOTests()
        {
            ResourceFrameworkWrapper.FactoryWrapper.SetDataSource(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources.xml"));
            PropertiesHandler.CurrentSdp3ApplicationConfig.AppSettings.Settings.Add("ECUDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ecu.xml"));
            Session.ConnectToCan();
            Gms = Session.Vehicle.Unit(0x03);

            var bridge = new EnterpriseServer(null, null, (ICS_CommonECU*)Objects.New<ICS_CommonECU>(Session.Ecu(Gms)));
            // The bridge's GCHandle goes into the block at offset 8 as a 32-bit value. The block
            // and the handle stay allocated for the process, since every test of this class and of
            // IOMeasurementTests reaches the bridge through them.
            IntPtr nativeServer = Marshal.AllocHGlobal(512);
            *(int*)((byte*)nativeServer + 8) = GCHandle.ToIntPtr(GCHandle.Alloc(bridge)).ToInt32();
            GmsServer = new ManagedFactory().Marshal<IServer>(nativeServer);
        }

        private static IOService Fan(string command)
        {
            // Tests pass readValue where they read and writeValue where they activate.
            return new IOService("Fan", "Fan", "", "", command, false, 0, 0, 100, 0, 100, 1, false,
                new IO("Fan", "Fan", "Fan", "Int", "Ratio"), null, null, IOServiceType.Continuous);
        }

        [Fact]
        public void IOReaderDeliversReadValues()
        {
            // The simulated unit's value is set first, so the first read must return 42.
            Gms.IOs["Fan"].Value = "42";
            var read = new ManualResetEvent(false);
            ReadRequestEventArgs result = null;
            using (IIOReader reader = new ManagedFactory().CreateIOReader(GmsServer))
            {
                reader.Add(Fan("readValue"), "");
                reader.ReadRequestPerformed += (sender, e) => { result = e; read.Set(); };
                reader.StartReading();
                Assert.True(read.WaitOne(10000));
            }

            Assert.True(result.IsOK);
            Assert.Equal("Fan", result.IOService.IO.Name);
            Assert.Equal(42.0, ((IContinuousMeasurement)result.Measurement).Value);
        }

        [Fact]
        public void IOReaderWithoutServerThatNeverReadDisposes()
        {
            var reader = new IOReader();
            reader.Add(Fan("readValue"), "");

            reader.Dispose();
            // A reader that was never started and has no server must dispose without throwing and
            // report that it is not reading.
            Assert.False(reader.IsReading);
        }

        [Fact]
        public void IOReaderActivatorActivatesAnIOAndResetsItsPin()
        {
            var activator = new ManagedFactory().CreateIOReaderActivator(GmsServer);
            activator.Add(Fan("writeValue"), "");
            IActivatable fan = activator.Activatables.Single();
            fan.ActivationValue = "70";

            activator.Activate(fan);
            Assert.True(SpinWait.SpinUntil(() => Gms.IOs["Fan"].Value == "70", 5000));
            Assert.True(fan.IsActivated);

            // Resetting the pin drives the unit's value back to 0 and clears the IsActivated flag.
            activator.ResetPin("Fan");
            Assert.True(SpinWait.SpinUntil(() => Gms.IOs["Fan"].Value == "0", 5000));
            Assert.False(fan.IsActivated);
        }

        [Fact]
        public void ActivationOutsideTheServiceLimitsIsRefused()
        {
            var activator = new ManagedFactory().CreateIOReaderActivator(GmsServer);
            activator.Add(Fan("writeValue"), "");
            IActivatable fan = activator.Activatables.Single();
            fan.ActivationValue = "150";

            // 150 lies outside the limits passed in Fan, while 70 is accepted in the test above;
            // the refused activation leaves the fan unactivated.
            Assert.Throws<ArgumentOutOfRangeException>(() => activator.Activate(fan));
            Assert.False(fan.IsActivated);
        }

        [Fact]
        public void FactoryManagerFindsTheEcuFactoryWhichMarshalsServers()
        {
            FactoryManager.Initialize(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'), new[] { "ECU" });
            IECUFactory factory = new Factory<IECUFactory>().Get();

            Assert.IsType<ManagedFactory>(factory);
            // Marshalling the same pointer as IServer yields a wrapper over that pointer, while
            // marshalling it as IIOReader throws. Assert.Throws requires exactly Exception, not a
            // subclass.
            Assert.Equal(GmsServer.NativePtr, factory.Marshal<IServer>(GmsServer.NativePtr).NativePtr);
            Assert.Throws<Exception>(() => factory.Marshal<IIOReader>(GmsServer.NativePtr));
        }
    }
}
