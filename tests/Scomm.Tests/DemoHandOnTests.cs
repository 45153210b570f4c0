using System;
using System.IO;
using System.Runtime.CompilerServices;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.Scomm.Enterprise;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace Scomm.Tests
{
    /// <summary>
    /// File -> Demo raises "Job.Demo" with the demo file (an empty text ends demo mode); the SCOMM
    /// product handler hands it on to SCOMM once SCOMM is initialized.
    /// </summary>
    public unsafe class DemoHandOnTests
    {
        static DemoHandOnTests()
        {
            // The SCOMM settings and error database that ScommTests sets up, before SCOMM reads them
            RuntimeHelpers.RunClassConstructor(typeof(ScommTests).TypeHandle);
        }

        [Fact]
        public void JobDemoReachesScommOnlyOnceScommIsInitialized()
        {
            string dir = Path.Combine(Path.GetTempPath(), "DemoHandOn" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string demoFile = Path.Combine(dir, "truck.demo");
            File.WriteAllText(demoFile, "demo truck");
            // SCOMM gets a copy of the demo file in the common data folder
            typeof(ScommProductHandler).Assembly.GetType("Ixrano.Sdp.Scomm.Hardware.Enterprise.Utils.Tools")
                .GetField("CommonDataPath").SetValue(null, dir + Path.DirectorySeparatorChar);
            Product simulated = Product.CreateDefault();
            var handler = (ScommProductHandler)Activator.CreateInstance(typeof(ScommProductHandler), true);
            typeof(ScommProductHandler).GetProperty("Product").SetValue(handler, new IcsProduct(Objects.New<ICS_Product>(simulated)));

            // The licence refused: SCOMM is not initialized and stays out of demo mode
            EventManager.Invoke("Job.Demo", this, new GenericEventArgs<string>(demoFile));
            Assert.False(simulated.DemoMode);

            // Behind the licence, as InitializeScomm leaves it
            typeof(ScommProductHandler).GetProperty("IsScommInitialized").SetValue(handler, true);
            try
            {
                EventManager.Invoke("Job.Demo", this, new GenericEventArgs<string>(demoFile));
                Assert.True(simulated.DemoMode);
                Assert.Equal("demo truck", File.ReadAllText(simulated.DemoFile));

                EventManager.Invoke("Job.Demo", this, new GenericEventArgs<string>(""));
                Assert.False(simulated.DemoMode);
            }
            finally
            {
                typeof(ScommProductHandler).GetProperty("IsScommInitialized").SetValue(handler, false);
            }
        }
    }
}
