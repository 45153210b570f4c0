/*
 * Reads a voltage IO and activates a lamp IO of the simulated unit through readers from the ECU
 * component's factory, reusing the server set up by IOTests. The reading must come back as a
 * measurement in volts that converts to other units of its quantity. Deactivating the activated
 * lamp must restore the value read before activation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.Measurement;
using Xunit;
using IDiscreteValue = Ixrano.Sdp.ECU.IDiscreteValue;

namespace EcuComponent.Tests
{
    /// <summary>
    /// The measurements that the IO readers make from the values of a simulated control unit.
    /// </summary>
    public class IOMeasurementTests
    {
        static IOMeasurementTests()
        {
            // Forces IOTests' static constructor so Gms and GmsServer are ready even when this
            // class runs first.
            RuntimeHelpers.RunClassConstructor(typeof(IOTests).TypeHandle);
        }

        [Fact]
        public void ReadingHasTheUnitOfItsQuantityAndConvertsToItsOtherUnits()
        {
            var voltage = new IOService("SupplyVoltage", "Supply voltage", "", "", "readValue", false, 0, 0, 32, 0, 32, 0.1, false,
                new IO("SupplyVoltage", "SupplyVoltage", "Supply voltage", "Double", "Voltage"), null, null, IOServiceType.Continuous);
            var read = new ManualResetEvent(false);
            ReadRequestEventArgs result = null;
            // The handler stores the first read and signals; disposing the reader afterwards ends
            // reading before the asserts.
            using (IIOReader reader = new ManagedFactory().CreateIOReader(IOTests.GmsServer))
            {
                reader.Add(voltage, "");
                reader.ReadRequestPerformed += (sender, e) => { result = e; read.Set(); };
                reader.StartReading();
                Assert.True(read.WaitOne(10000));
            }

            var measurement = (IContinuousMeasurement)result.Measurement;
            Assert.Equal("V", measurement.Unit.NamePresentation);
            // 24100 mV corresponds to a reading of 24.1 V, that is 24.1 × 1000; precision 6
            // absorbs floating error.
            Assert.Equal(24100.0, measurement.PhysicalQuantity.Convert(measurement.Value, measurement.Unit, measurement.PhysicalQuantity.GetUnit("mV")), 6);
        }

        [Fact]
        public void DeactivatedLampGetsBackTheValueReadBeforeItsActivation()
        {
            var lamp = new IOService("Lamp", "Lamp", "", "", "controlPin", false, 0, 0, 1, 0, 1, 1, false,
                new IO("Lamp", "Lamp", "Lamp", "bool", "NoUnit"),
                new List<IDiscreteValue> { new DiscreteValue("On", "On", "1", ""), new DiscreteValue("Off", "Off", "0", "") }, null, IOServiceType.Discrete);
            var activator = new ManagedFactory().CreateIOReaderActivator(IOTests.GmsServer);
            activator.Add(lamp, "");
            IActivatable activatable = activator.Activatables.Single();
            var read = new ManualResetEvent(false);
            activator.Updated += (sender, e) => read.Set();
            // One read is taken before activation so the activator has the lamp's prior value to
            // restore; reading stops before Activate.
            activator.StartReading();
            Assert.True(read.WaitOne(10000));
            activator.StopReading();

            activator.Activate(activatable);
            Assert.True(SpinWait.SpinUntil(() => IOTests.Gms.IOs["Lamp"].Value == "1", 5000));
            activator.Deactivate(activatable);

            Assert.True(SpinWait.SpinUntil(() => IOTests.Gms.IOs["Lamp"].Value == "0", 5000));
        }
    }
}
