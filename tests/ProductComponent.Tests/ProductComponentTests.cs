using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixrano.Sdp.ApplicationFramework;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.ScommWrapper;
using Product2.usr;
using ScommNative;
using Xunit;

namespace ProductComponent.Tests
{
    public class ProductComponentTests
    {
        [Theory]
        [InlineData(24.5, VehicleStatusModelWrapper.VehicleVoltageLevel.ok)]
        [InlineData(22.0, VehicleStatusModelWrapper.VehicleVoltageLevel.low)]
        [InlineData(21.9, VehicleStatusModelWrapper.VehicleVoltageLevel.error)]
        public void VehicleStatusShowsTheBatteryVoltageLevel(double voltage, VehicleStatusModelWrapper.VehicleVoltageLevel expected)
        {
            var presenter = (VehicleStatusPresenter)VehicleStatusPresenter.CreateVehicleStatusPresenter("VehicleStatus", "Product", "VehicleStatusService");
            var wrapper = (VehicleStatusModelWrapper)presenter.CreateVehicleStatusWrapper();
            var model = (VehicleStatusModel)presenter.CreateVehicleStatusReceiver(wrapper);

            model.UpdateVehicleVoltageLevel(voltage);

            Assert.Equal(expected, wrapper.VoltageLevel);
        }

        [Fact]
        public void AdjustSequenceShowsNearlyDoneThenDoneBeforeItFinishes()
        {
            var wrapper = (AdjustablePropertiesModelWrapper)new AdjustablePropertiesPresenter().CreateAdjustPropertiesWrapper();
            var model = (AdjustablePropertiesModel)new AdjustablePropertiesPresenter().CreateAdjustPropertiesReceiver(wrapper);
            var seen = new List<string>();
            wrapper.PropertyChanged += (s, e) => seen.Add(e.PropertyName + "=" + wrapper.Progress);
            wrapper.OnAdjustEcuFinished += (s, e) => seen.Add("finished");

            // The closing message box is WPF, which Mono does not have.
            Assert.ThrowsAny<Exception>(() => model.RunAdjustProductSequence());

            Assert.Equal(new[] { "Progress=99", "Progress=100", "finished" }, seen);
            Assert.True(wrapper.AdjustSuccessful);
        }

        [Fact]
        public void SelectingANavigatorItemRaisesItsSelectionEvent()
        {
            var wrapper = new FunctionalNavigatorModelWrapper();
            wrapper.AddItem("P", null, "Truck", "Truck", "Truck");
            wrapper.AddItem("P.UF1", "P", "Lighting", "UserFunction", "Default");
            ItemData child = wrapper.Items[0].Items[0];
            ItemData raised = null;
            wrapper.SelectionChanged += (s, e) => raised = e.Value;

            wrapper.SelectedItemChanged(wrapper.Items[0], child);

            Assert.Same(child, raised);
            Assert.Same(child, wrapper.SelectedItem);
        }

        [Fact]
        public void NavigationPathIsShownJoinedFromTheRoot()
        {
            string shown = null;
            EventHandler<GenericEventArgs<string>> handler = (s, e) => shown = e.Value;
            EventManager.Event<GenericEventArgs<string>>("Product.NavigationPath").Activated += handler;
            try
            {
                new NavigationPathModelWrapper().SetNavigationPath(new List<string> { "Truck", "Lighting" }, (int)NavigationPathModelWrapper.BrowseType.Functional);
            }
            finally
            {
                EventManager.Event<GenericEventArgs<string>>("Product.NavigationPath").Activated -= handler;
            }
            Assert.Equal("Truck > Lighting", shown);
        }

        [Fact]
        public unsafe void ProductOfTheSimulatedVehicleIsIdentifiedAndReleased()
        {
            var settings = PropertiesHandler.CurrentSdp3ApplicationConfig.AppSettings.Settings;
            string measurement = Path.Combine(Path.GetTempPath(), "PcMeasurement" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(measurement, "<Resources>" + string.Concat(new[] { "NoUnit", "Ratio", "Voltage", "Time", "Speed", "RotationalSpeed" }.Select(q =>
                "<PhysicalQuantity Name='" + q + "' NamePresentation='" + q + "' StandardUnit='km/h'><Unit Name='km/h' NamePresentation='km/h' Factor='1' Offset='0' /></PhysicalQuantity>")) + "</Resources>");
            string scomm = Path.Combine(Path.GetTempPath(), "PcScomm" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(scomm, "<Resources><ExternalErrorCodeList Name='SCOMM' /><ExternalErrorCodeList Name='SCOMM_GROUP' /><InternalErrorCodeList Name='SCOMM' /></Resources>");
            settings.Add("Measurement_Datasource", measurement);
            settings.Add("SCOMM_Datasource", scomm);
            settings.Add("ECUDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ecu.xml"));
            settings.Add("ProductDatasource", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Product.xml"));
            Ixrano.Sdp.Measurement.Factory.GetIBSManager().CreatePhysicalQuantity();
            var session = ScommNative.Product.CreateDefault();

            var product = new Ixrano.Sdp.ProductWrapper.Enterprise.Product(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));
            product.SetupProductIdentification();

            Assert.Same(product.ManagedProduct, Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct());
            IcsSops sops = product.ManagedProduct.EvaluatedSops;
            Assert.NotNull(sops);
            // Clearing the evaluated SOPS makes the product read a new one from the vehicle.
            product.SetEvaluatedSops(null);
            Assert.NotSame(sops, product.ManagedProduct.EvaluatedSops);
            product.Dispose();
            Assert.Null(Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct());
        }
    }
}
