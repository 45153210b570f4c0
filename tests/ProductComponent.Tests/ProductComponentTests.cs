/*
 * Tests the product component's presenters, model wrappers and product wrapper directly, with no
 * view, by asserting on what the wrappers expose and on the events they raise. The class is in the
 * "SimulatedTruck" collection, so the fixture's resource settings are in place first and its tests
 * do not run in parallel with other tests in that collection. Where a presenter makes both a
 * wrapper and a receiver, the wrapper is passed into the receiver factory, so model updates land
 * on the wrapper the test reads. The product tests wrap a native default session in a product
 * wrapper and dispose it, which leaves the enterprise manager with no product.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.ScommWrapper;
using Product2.usr;
using ScommNative;
using Xunit;

namespace ProductComponent.Tests
{
    [Collection("SimulatedTruck")]
    public class ProductComponentTests
    {
        /// <summary>
        /// Each row pairs a voltage with the level the wrapper must show: 24.5 gives ok and 22.0
        /// gives low, while 21.9, just 0.1 lower, already gives error.
        /// </summary>
        [Theory]
        [InlineData(24.5, VehicleStatusModelWrapper.VehicleVoltageLevel.ok)]
        [InlineData(22.0, VehicleStatusModelWrapper.VehicleVoltageLevel.low)]
        [InlineData(21.9, VehicleStatusModelWrapper.VehicleVoltageLevel.error)]
        public void VehicleStatusShowsTheBatteryVoltageLevel(double voltage, VehicleStatusModelWrapper.VehicleVoltageLevel expected)
        {
            var presenter = (VehicleStatusPresenter)VehicleStatusPresenter.CreateVehicleStatusPresenter("VehicleStatus", "Product", "VehicleStatusService");
            var wrapper = (VehicleStatusModelWrapper)presenter.CreateVehicleStatusWrapper();
            // The receiver is built around this wrapper, so UpdateVehicleVoltageLevel writes its
            // level into the same instance that the assert reads.
            var model = (VehicleStatusModel)presenter.CreateVehicleStatusReceiver(wrapper);

            model.UpdateVehicleVoltageLevel(voltage);

            Assert.Equal(expected, wrapper.VoltageLevel);
        }

        [Fact]
        public void AdjustSequenceShowsNearlyDoneThenDoneBeforeItFinishes()
        {
            var wrapper = (AdjustablePropertiesModelWrapper)new AdjustablePropertiesPresenter().CreateAdjustPropertiesWrapper();
            // A second presenter makes the receiver, but it is given the first presenter's
            // wrapper, so the model still reports into the wrapper observed here.
            var model = (AdjustablePropertiesModel)new AdjustablePropertiesPresenter().CreateAdjustPropertiesReceiver(wrapper);
            var seen = new List<string>();
            // Progress is read when each change is raised, so the record checks the value at that
            // moment as well as the order of the changes.
            wrapper.PropertyChanged += (s, e) => seen.Add(e.PropertyName + "=" + wrapper.Progress);
            wrapper.OnAdjustEcuFinished += (s, e) => seen.Add("finished");

            // The closing message box is WPF, which Mono does not have.
            Assert.ThrowsAny<Exception>(() => model.RunAdjustProductSequence());

            // Progress must reach 99, then 100, and only after that may the finished event fire;
            // any other property change would add an entry and fail the comparison.
            Assert.Equal(new[] { "Progress=99", "Progress=100", "finished" }, seen);
            Assert.True(wrapper.AdjustSuccessful);
        }

        [Fact]
        public void SelectingANavigatorItemRaisesItsSelectionEvent()
        {
            var wrapper = new FunctionalNavigatorModelWrapper();
            wrapper.AddItem("P", null, "Truck", "Truck", "Truck");
            // The second argument is the parent id, so "P.UF1" is nested under the root "P" and is
            // reached as Items[0].Items[0].
            wrapper.AddItem("P.UF1", "P", "Lighting", "UserFunction", "Default");
            ItemData child = wrapper.Items[0].Items[0];
            ItemData raised = null;
            wrapper.SelectionChanged += (s, e) => raised = e.Value;

            // The root is passed as the old selection and the child as the new one; the event must
            // carry the new one.
            wrapper.SelectedItemChanged(wrapper.Items[0], child);

            Assert.Same(child, raised);
            Assert.Same(child, wrapper.SelectedItem);
        }

        [Fact]
        public void NavigatorChildGoesUnderTheItemWithItsParentId()
        {
            var wrapper = new FunctionalNavigatorModelWrapper();
            wrapper.AddItem("P10", null, "Bus", "Truck", "Truck");
            wrapper.AddItem("P1", null, "Truck", "Truck", "Truck");
            // "P10" is added first and "P1" second, so Items[0] is "P10" and Items[1] is "P1"; the
            // child must land under "P1", whose id matches exactly.
            wrapper.AddItem("P1.UF1", "P1", "Lighting", "UserFunction", "Default");

            Assert.Empty(wrapper.Items[0].Items);
            Assert.Equal("P1.UF1", Assert.Single(wrapper.Items[1].Items).Id);
        }

        [Fact]
        public void NavigationPathIsShownJoinedFromTheRoot()
        {
            string shown = null;
            EventHandler<GenericEventArgs<string>> handler = (s, e) => shown = e.Value;
            // The handler is attached to the shared event broker and removed in finally, so it
            // cannot keep writing into this test after the test ends.
            EventManager.Event<GenericEventArgs<string>>("Product.NavigationPath").Activated += handler;
            try
            {
                // BrowseType is cast to int because the method takes the browse type as an int.
                new NavigationPathModelWrapper().SetNavigationPath(new List<string> { "Truck", "Lighting" }, (int)NavigationPathModelWrapper.BrowseType.Functional);
            }
            finally
            {
                EventManager.Event<GenericEventArgs<string>>("Product.NavigationPath").Activated -= handler;
            }
            // The path parts keep their order from the root and are joined with " > ".
            Assert.Equal("Truck > Lighting", shown);
        }

        [Fact]
        public unsafe void ProductOfTheSimulatedVehicleIsIdentifiedAndReleased()
        {
            var session = ScommNative.Product.CreateDefault();

            // The default session is wrapped as a native object and marshalled into an IcsProduct,
            // which the enterprise product wrapper is built on.
            var product = new Ixrano.Sdp.ProductWrapper.Enterprise.Product(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));
            product.SetupProductIdentification();

            // Once identification is set up, the enterprise manager hands out this wrapper's
            // managed product.
            Assert.Same(product.ManagedProduct, Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct());
            Assert.Equal("YS2R4X20005399401", product.ManagedProduct.VehicleIdentificationNo);
            Assert.Equal(ProductType.Truck, product.ManagedProduct.ProductType);
            Assert.NotNull(product.ManagedProduct.EvaluatedSops);
            // A truck's SOPS comes from the vehicle or its SOPS holders, never made on demand.
            product.SetEvaluatedSops(null);
            // Passing null clears the evaluated SOPS rather than building a new one.
            Assert.Null(product.ManagedProduct.EvaluatedSops);
            product.Dispose();
            // Disposing the wrapper takes the product out of the manager, so later tests in the
            // collection start with none.
            Assert.Null(Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct());
        }

        /// <summary>A product without a VIN has an empty id, so that Save SOPS names its file "NumberMissing".</summary>
        [Fact]
        public unsafe void ProductWithoutAVinHasAnEmptyId()
        {
            var session = ScommNative.Product.CreateDefault();
            // With no chassis number, the product has no VIN.
            session.Vehicle.ChassisNo = null;
            var product = new Ixrano.Sdp.ProductWrapper.Enterprise.Product(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));
            try
            {
                // Both wrappers are built with no arguments, so the empty string they return comes
                // from the product that is alive at that point; disposing it in finally keeps it
                // from reaching later tests.
                Assert.Equal("", new SopsUtilityModelWrapper().GetChassiNo());
                Assert.Equal("", new ProgramRebuildModelWrapper().GetChassiNo());
            }
            finally
            {
                product.Dispose();
            }
        }
    }
}
