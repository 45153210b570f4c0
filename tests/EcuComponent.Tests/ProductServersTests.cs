using System.Linq;
using System.Runtime.CompilerServices;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace EcuComponent.Tests
{
    /// <summary>
    /// The ECU component's servers of a product that is connected on the simulated truck.
    /// </summary>
    public class ProductServersTests
    {
        [Fact]
        public void ConnectedProductHasAServerForEachControlUnit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(IOTests).TypeHandle);
            // Behind the SCOMM licence: the test opens the session itself, which MIROTO cannot.
            ProductFactory.Instance.Product = IOTests.Session;
            IcsProduct connected = IcsProductFactory.GetManagedProduct();

            new Ixrano.Sdp.ProductWrapper.Enterprise.Product(connected);

            Assert.Equal(new[] { "0", "23", "3", "39" }, Ixrano.Sdp.Ecu.Factory.GetIBSManager().SdpServers.Select(s => s.CanAddress).OrderBy(a => a));
            Assert.Equal("ICL", Ixrano.Sdp.Ecu.Factory.GetIBSManager().GetSdpServer("23").ServerName);
        }
    }
}
