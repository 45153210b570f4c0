using Ixrano.Sdp;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.NavigationFramework;
using Xunit;

namespace Base.Tests
{
    public class FactoryManagerTests
    {
        [Fact]
        public void FindsTheFactoriesOfLoadedComponentsByInterface()
        {
            // The components lie in the test folder, as the business components lie beside MIROTO.exe.
            FactoryManager.Initialize(System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'),
                                      new[] { "Measurement", "NavigationFramework" });

            Assert.IsType<MeasurementFactory>(FactoryManager.Get<IMeasurementFactory>());
            Assert.IsType<ManagedFactory>(new Factory<INavigationFrameworkFactory>().Get());
        }
    }
}
