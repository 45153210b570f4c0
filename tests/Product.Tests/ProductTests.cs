/*
 * Exercises the product facade over a simulated vehicle session. The first test builds a product
 * straight from the session, reads its local rebuild properties, checks range validation, then
 * reconfigures through the SOPS that the product shares with the ECU manager. The other two tests
 * connect a server through LogicProgramTests.Connect and read properties from all servers, once
 * with the unit answering and once with ignition off. Each test clears the synchronization context
 * first, so worker completions are not posted to a context captured from the test thread while
 * that thread sits blocked in WaitOne.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
            SynchronizationContext.SetSynchronizationContext(null);

            var session = ScommNative.Product.CreateDefault();
            IProduct product = Ixrano.Sdp.Product.Enterprise.Manager.Instance.CreateProduct(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session)));

            IcsSops sops = product.EvaluatedSops;
            // The product and the IBS ECU manager must hold one and the same SOPS object, not two
            // equal ones.
            Assert.Same(sops, Ixrano.Sdp.Ecu.Factory.GetIBSManager().EcuSops);

            // One auto-reset event serves all three waits: each WaitOne consumes the signal, so a
            // later wait cannot pass on an earlier completion.
            var done = new AutoResetEvent(false);
            Assert.True(product.ReconfigServices.ReadAllLocalRebuildProperties((o, e) => done.Set(), null));
            Assert.True(done.WaitOne(10000));
            // Single throws unless exactly one property has this id, and the cast fails unless
            // that property is the long-valued kind.
            var property = (ILocalRebuildPropertyLong)product.ReconfigServices.LocalRebuildProperties.Single(p => p.Id == "EMS.MaxSpeed");
            Assert.Equal(LocalRebuildPropertyStatus.Ok, property.Status);
            Assert.Equal(90, property.Value);
            Assert.Equal(30, property.Min);
            Assert.Equal(130, property.Max);

            string error;
            // 131 is one above Max 130 and is refused with a named error code, while 91 lies
            // inside 30..130 and is accepted.
            Assert.False(property.WouldBeValidNewValue(131, out error));
            Assert.Equal("ValueGreatherThanSpecifiedMax", error);
            Assert.True(property.WouldBeValidNewValue(91, out error));

            // The new value is set on the property first, and PerformReconfiguration then writes
            // it; the result is read back from the SOPS held since the product was created, where
            // the value is stored as the string "100".
            property.Value = 100;
            product.ReconfigServices.PerformReconfiguration(property, (o, e) => done.Set(), null);
            Assert.True(done.WaitOne(10000));
            IDictionary<string, IcsReconfig> reconfigs;
            IDictionary<string, string> info;
            sops.GetReconfigurations(out reconfigs, out info);
            Assert.Equal("100", reconfigs["EMS.MaxSpeed"].Value);

            // A value the SOPS refuses reaches the caller as the worker's error.
            Objects.Get<Sops>(((IntPtr)sops.NativeSops).ToPointer()).Reconfigs.Single(r => r.Id == "EMS.MaxSpeed").Range = new[] { "30", "110" };
            // With the SOPS range narrowed to 30..110, 120 still lies within the property's own
            // 30..130, so only the SOPS can refuse it.
            property.Value = 120;
            // The callback writes this variable before setting the event, so reading it after
            // WaitOne sees the completion arguments.
            RunWorkerCompletedEventArgs refused = null;
            product.ReconfigServices.PerformReconfiguration(property, (o, e) => { refused = e; done.Set(); }, null);
            Assert.True(done.WaitOne(10000));
            Assert.NotNull(refused.Error);
        }

        /// <summary>The values read from every server stay in the product's SOPS.</summary>
        [Fact]
        public void ReadingAllServersKeepsTheReadValues()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var session = ScommNative.Product.CreateDefault();
            ControlUnit ems = session.Vehicle.Unit(0x00);
            LogicProgramTests.Connect(session, ems);
            // The simulated unit's parameter is changed after connecting, so the SOPS can only
            // hold 110, rather than the 90 seen in the first test, if the read really reached the
            // unit.
            ems.Parameters["MaxSpeed"].Value = "110";
            var done = new ManualResetEvent(false);
            PropertyResult result = PropertyResult.Pending;
            try
            {
                IProduct product = Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct();
                product.PropertiesServices.ReadPropertiesFromAllServers(progress =>
                {
                    // Reports may arrive several times; the first non-Pending result is kept, and
                    // WaitOne(0) checks without blocking whether the event is already set, so
                    // later reports do not overwrite it.
                    if (progress.Result != PropertyResult.Pending && !done.WaitOne(0))
                    {
                        result = progress.Result;
                        done.Set();
                    }
                });
                Assert.True(done.WaitOne(10000));
                Assert.Equal(PropertyResult.Succeded, result);
                // The final report is sent before the work ends; let the work end first.
                Thread.Sleep(500);
                IDictionary<string, IcsReconfig> reconfigs;
                IDictionary<string, string> info;
                product.EvaluatedSops.GetReconfigurations(out reconfigs, out info);
                Assert.Equal("110", reconfigs["EMS.MaxSpeed"].Value);
            }
            finally
            {
                // Releases the process-wide product even when an assertion above fails.
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.Release();
            }
        }

        /// <summary>A control unit that does not answer makes reading all servers end as Failed, not Succeded.</summary>
        [Fact]
        public void ReadingAllServersFromAnUnansweringUnitEndsAsFailed()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var session = ScommNative.Product.CreateDefault();
            LogicProgramTests.Connect(session, session.Vehicle.Unit(0x00));
            // Ignition goes off only after the server is connected, so the server exists but the
            // unit gives no answer.
            session.Vehicle.IgnitionOn = false;
            var done = new ManualResetEvent(false);
            PropertyResult result = PropertyResult.Pending;
            try
            {
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.GetProduct().PropertiesServices.ReadPropertiesFromAllServers(progress =>
                {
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
            // Checked after the finally block, so the manager is already released; the value was
            // stored before done was set.
            Assert.Equal(PropertyResult.Failed, result);
        }
    }
}
