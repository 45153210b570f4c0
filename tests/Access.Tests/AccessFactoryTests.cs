using System;
using Ixrano.Sdp;
using Ixrano.Sdp.Access;
using Ixrano.Sdp.Access.User;
using Xunit;

namespace Access.Tests
{
    public class AccessFactoryTests
    {
        [Fact]
        public void FactoryManagerFindsTheAccessFactoryByInterface()
        {
            // Access.dll lies in the test folder, as the business components lie beside MIROTO.exe.
            FactoryManager.Initialize(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'), new[] { "Access" });

            IAccessFactory factory = FactoryManager.Get<IAccessFactory>();

            Assert.IsType<ManagedFactory>(factory);
            // No native access service has been handed to the factory yet.
            Assert.Null(factory.IUSAccess);
            Assert.Null(factory.Marshal<IUSAccess>(IntPtr.Zero));
        }

        [Fact]
        public void MarshalRefusesTypesOtherThanIUSAccess()
        {
            Exception e = Assert.Throws<Exception>(() => new ManagedFactory().Marshal<IRemoteTunnel>(IntPtr.Zero));

            Assert.Equal("AccessFactory can't create type: Ixrano.Sdp.Access.IRemoteTunnel", e.Message);
        }
    }
}
