using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace Product.Tests
{
    /// <summary>
    /// The product over the simulated truck: its SOPS is read from the vehicle and evaluated
    /// against the local rebuild properties of the shipped Product database.
    /// </summary>
    [Collection("Simulation")]
    public class ProductTests
    {
        [Fact]
        public unsafe void SopsOfTheSimulatedVehicleIsReadAndEvaluated()
        {
            // With no context, the async callbacks below run without a pumped thread.
            SynchronizationContext.SetSynchronizationContext(null);

            var session = ScommNative.Product.CreateDefault();
            IProduct product = Ixrano.Sdp.Product.Enterprise.Manager.Instance.CreateProduct(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));

            IcsSops sops = product.EvaluatedSops;
            // The evaluated SOPS is the object the ECU manager holds, so the reconfiguration below
            // shows up in sops.
            Assert.Same(sops, Ixrano.Sdp.Ecu.Factory.GetIBSManager().EcuSops);

            // Reused for both waits; each WaitOne consumes one signal.
            var done = new AutoResetEvent(false);
            Assert.True(product.ReconfigServices.ReadAllLocalRebuildProperties((o, e) => done.Set(), null));
            Assert.True(done.WaitOne(10000));
            var property = (ILocalRebuildPropertyLong)product.ReconfigServices.LocalRebuildProperties.Single(p => p.Id == "EMS.MaxSpeed");
            Assert.Equal(LocalRebuildPropertyStatus.Ok, property.Status);
            // Value 90 within the range 30..130 for EMS.MaxSpeed.
            Assert.Equal(90, property.Value);
            Assert.Equal(30, property.Min);
            Assert.Equal(130, property.Max);

            string error;
            // 131 is one past Max 130. The error key is compared exactly as the property returns
            // it.
            Assert.False(property.WouldBeValidNewValue(131, out error));
            Assert.Equal("ValueGreatherThanSpecifiedMax", error);
            Assert.True(property.WouldBeValidNewValue(91, out error));

            // The new value is set on the property before PerformReconfiguration takes it.
            property.Value = 100;
            product.ReconfigServices.PerformReconfiguration(property, (o, e) => done.Set(), null);
            Assert.True(done.WaitOne(10000));
            IDictionary<string, IcsReconfig> reconfigs;
            IDictionary<string, string> info;
            sops.GetReconfigurations(out reconfigs, out info);
            // Reconfiguration values are strings: 100 is stored as "100".
            Assert.Equal("100", reconfigs["EMS.MaxSpeed"].Value);
        }

        /// <summary>A control unit that does not answer makes reading all servers end as Failed, not Succeded.</summary>
        [Fact]
        public void ReadingAllServersFromAnUnansweringUnitEndsAsFailed()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var session = ScommNative.Product.CreateDefault();
            LogicProgramTests.Connect(session, session.Vehicle.Unit(0x00));
            // Ignition is switched off after connecting, so the unit has a server but no longer
            // answers.
            session.Vehicle.IgnitionOn = false;
            var done = new ManualResetEvent(false);
            PropertyResult result = PropertyResult.Pending;
            try
            {
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct().PropertiesServices.ReadPropertiesFromAllServers(progress =>
                {
                    // Only the first non-Pending result is kept. WaitOne(0) tests the event
                    // without blocking, so later reports cannot overwrite it.
                    if (progress.Result != PropertyResult.Pending && !done.WaitOne(0))
                    {
                        result = progress.Result;
                        done.Set();
                    }
                });
                Assert.True(done.WaitOne(10000));
            }
            finally
            {
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.Release();
            }
            Assert.Equal(PropertyResult.Failed, result);
        }
    }
}
