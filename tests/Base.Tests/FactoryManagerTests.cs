using Ixrano.Sdp;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.NavigationFramework;
using Xunit;

// Mono 6.8 can crash when one thread loads assemblies by name while another resolves their
// references: the tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
