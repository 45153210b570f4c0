/*
 * Writes the parameters of the unit at address 0x00 through the product's properties service,
 * waits for the write to finish, then checks that the written MaxSpeed carries a fingerprint with
 * application id SPAREPART. Connect comes from LogicProgramTests.
 */
using System.Collections.Generic;
using System.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
using ScommNative;
using Xunit;

namespace Product.Tests
{
    [Collection("Simulation")]
    public class FingerPrintTests
    {
        /// <summary>A parameter written to a control unit carries the fingerprint of that write.</summary>
        [Fact]
        public void WrittenParameterGetsTheFingerPrintOfTheWrite()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var session = ScommNative.Product.CreateDefault();
            ISdpServer ems = LogicProgramTests.Connect(session, session.Vehicle.Unit(0x00));
            var done = new ManualResetEvent(false);
            try
            {
                // Any progress result other than Pending ends the wait, which is capped at 10
                // seconds.
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct().PropertiesServices.WriteProperties(new List<ISdpServer> { ems },
                    progress => { if (progress.Result != PropertyResult.Pending) done.Set(); });
                Assert.True(done.WaitOne(10000));
            }
            finally
            {
                // Released even when the wait fails, so the manager holds no product for the next
                // test.
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.Release();
            }

            // The fingerprint is read from the server's property after the product is released.
            IFingerPrint fingerPrint = ((ISimpleProperty)ems.PropertiesHandling.Properties["MaxSpeed"]).SdpFp.FingerPrint;
            Assert.NotNull(fingerPrint);
            Assert.Equal("SPAREPART", fingerPrint.AppId);
        }
    }
}
