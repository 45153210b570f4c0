/*
 * Checks the spare-part adaptation through the adjustable properties wrapper that the job
 * presenter hands out for "_showAdjustableProperties", on a truck connected by the fixture. Unit
 * "3"'s server is marked as not adapted and its MaxSpeed is set to a different value. The
 * adaptation is then started, and a WPF dispatcher frame is pumped until the finished event or a
 * 10 s timer ends it. After that, the result, the restored parameter and the cleared flag are
 * checked.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace ProductComponent.Tests
{
    [Collection("SimulatedTruck")]
    public class SparePartAdaptationTests
    {
        /// <summary>
        /// A replaced control unit gets the product's properties when the job screen's adjustable
        /// properties view asks for a spare-part adaptation, and the view is told that it is done.
        /// </summary>
        [Fact]
        public unsafe void SparePartGetsTheProductsPropertiesAndTheDialogIsTold()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            ScommNative.Product session = SimulatedTruck.Connect();
            var product = new Ixrano.Sdp.ProductWrapper.Enterprise.Product(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));
            try
            {
                ISdpServer gms = Ixrano.Sdp.Ecu.Factory.GetIBSManager().GetSdpServer("3");
                gms.NotSparePartAdapted = true;
                // "110" differs from the product's value, so reading "90" afterwards shows that
                // the adaptation wrote the product's property back into the unit.
                session.Vehicle.Unit(0x03).Parameters["MaxSpeed"].Value = "110";
                var wrapper = (AdjustablePropertiesModelWrapper)Ixrano.Sdp.Job.UI.JobPresenter.CreateWrapper("_showAdjustableProperties");
                var frame = new DispatcherFrame();
                wrapper.OnSPAFinished += (s, e) => frame.Continue = false;
                Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
                // The timer callback runs on a pool thread, so it ends the frame through the
                // dispatcher. It fires once after 10000 ms because its period is Timeout.Infinite,
                // and the using block disposes it.
                using (new Timer(_ => dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => frame.Continue = false)), null, 10000, Timeout.Infinite))
                {
                    wrapper.SparepartAdapt();
                    // PushFrame blocks here and pumps dispatcher work until either handler sets
                    // Continue to false.
                    Dispatcher.PushFrame(frame);
                }

                // The flag and parameter asserts run whether the frame ended on the event or on
                // the timeout, so a timeout shows up as a failed assert.
                Assert.True(wrapper.SpaSuccessful);
                Assert.Equal("90", session.Vehicle.Unit(0x03).Parameters["MaxSpeed"].Value);
                Assert.False(gms.NotSparePartAdapted);
            }
            finally
            {
                product.Dispose();
            }
        }
    }
}
