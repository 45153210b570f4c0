using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using Ixrano.Sdp.EventBroker;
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
        /// The Rebuild job screen's local rebuild list fills with the truck's local rebuild
        /// properties when the product is selected; a changed value is written to the SOPS and the
        /// product is rebuilt with it, down to the control unit.
        /// </summary>
        [Fact]
        public unsafe void ProductSelectionFillsTheJobScreensListAndARebuildReachesTheTruck()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            ScommNative.Product session = SimulatedTruck.Connect();
            var product = new Ixrano.Sdp.ProductWrapper.Enterprise.Product(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));
            try
            {
                var wrapper = (ProgramRebuildModelWrapper)Ixrano.Sdp.Job.UI.JobPresenter.CreateWrapper("_programRebuildLocal");
                EventManager.Invoke("Product.ProductSelectionChanged", this, new GenericEventArgs<IntPtr>(IntPtr.Zero));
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

        /// <summary>
        /// A second local rebuild, edited as the rebuild dialog edits it (the list read again just
        /// before the dialog opens on one of its rows), is written like the first.
        /// </summary>
        [Fact]
        public unsafe void ASecondLocalRebuildIsWrittenLikeTheFirst()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            ScommNative.Product session = SimulatedTruck.Connect();
            var product = new Ixrano.Sdp.ProductWrapper.Enterprise.Product(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));
            try
            {
                var wrapper = new ProgramRebuildModelWrapper();
                wrapper.GetProductRebuildItems();
                Assert.True(SpinWait.SpinUntil(() => wrapper.RebuildItemList.Count == 2, 10000));
                Edit(wrapper, "EMS.MaxSpeed", 120);
                bool cleared = false;
                var listedAgain = new ManualResetEventSlim();
                wrapper.RebuildItemList.CollectionChanged += (s, e) =>
                {
                    cleared |= e.Action == NotifyCollectionChangedAction.Reset;
                    if (cleared && wrapper.RebuildItemList.Count == 2)
                        listedAgain.Set();
                };
                wrapper.PerformLocalRebuild();
                Assert.True(listedAgain.Wait(10000));
                Edit(wrapper, "EMS.IdleSpeed", 700);
                wrapper.PerformLocalRebuild();

                Assert.True(SpinWait.SpinUntil(() => session.Vehicle.Unit(0x00).Parameters["IdleSpeed"].Value == "700", 10000));
                foreach (byte holder in new byte[] { 0x17, 0x27 })
                {
                    Assert.True(SpinWait.SpinUntil(() => session.Vehicle.Unit(holder).StoredSops.Ecus[0x00].Fps["IdleSpeed"].Value == "700", 10000));
                    Assert.Equal("120", session.Vehicle.Unit(holder).StoredSops.Ecus[0x00].Fps["MaxSpeed"].Value);
                }
            }
            finally
            {
                product.Dispose();
            }
        }

        /// <summary>As the local rebuild view opens its dialog on a row, and the dialog changes the value.</summary>
        private static void Edit(ProgramRebuildModelWrapper wrapper, string id, double value)
        {
            RebuildItem row = wrapper.RebuildItemList.Single(i => i.PropertyList[0].Property.Id == id);
            wrapper.GetProductRebuildItems();
            wrapper.UpdateContinuousValue(row.PropertyList[0], value);
        }
    }
}
