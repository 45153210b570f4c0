using System;
using System.Linq;
using System.Threading;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace ProductComponent.Tests
{
    [Collection("SimulatedTruck")]
    public class LocalRebuildTests
    {
        /// <summary>
        /// The program rebuild lists the truck's local rebuild properties; a changed value is
        /// written to the SOPS and the product is rebuilt with it, down to the control unit.
        /// </summary>
        [Fact]
        public unsafe void LocalRebuildReachesTheSimulatedTruck()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            ScommNative.Product session = SimulatedTruck.Connect();
            var product = new Ixrano.Sdp.ProductWrapper.Enterprise.Product(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));
            try
            {
                var wrapper = new ProgramRebuildModelWrapper();
                wrapper.GetProductRebuildItems();
                Assert.True(SpinWait.SpinUntil(() => wrapper.RebuildItemList.Count == 2, 10000));

                RebuildProperty maxSpeed = wrapper.RebuildItemList.SelectMany(i => i.PropertyList).Single(p => p.Property.Id == "EMS.MaxSpeed");
                wrapper.UpdateContinuousValue(maxSpeed, 100);
                wrapper.PerformLocalRebuild();

                Assert.True(SpinWait.SpinUntil(() => session.Vehicle.Unit(0x00).Parameters["MaxSpeed"].Value == "100", 10000));
                Assert.True(SpinWait.SpinUntil(() => session.Vehicle.Unit(0x17).StoredSops != null, 10000));
                Assert.Equal("100", session.Vehicle.Unit(0x17).StoredSops.Ecus[0x00].Fps["MaxSpeed"].Value);
            }
            finally
            {
                product.Dispose();
            }
        }
    }
}
