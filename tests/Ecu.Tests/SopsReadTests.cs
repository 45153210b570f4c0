/*
 * Writes SOPS built from a default vehicle to the server at address 23 and reads it back into an
 * empty SOPS, which must then list the four control units.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace Ecu.Tests
{
    /// <summary>
    /// A control unit's SOPS, written and read back through its SdpServer.
    /// </summary>
    public class SopsReadTests
    {
        [Fact]
        public unsafe void ReadFillsTheSopsHandedIn()
        {
            // Runs EcuTests' static setup so the servers exist even when this class runs first.
            RuntimeHelpers.RunClassConstructor(typeof(EcuTests).TypeHandle);
            ISdpServer icl = Ixrano.Sdp.Ecu.Factory.GetIBSManager().GetSdpServer("23");
            icl.SopsHandling.WriteSopsData(new IcsSops(Objects.New<sops.ISops>(Sops.FromVehicle(Vehicle.CreateDefault("YS2R4X20005399401")))));
            var read = new IcsSops(Objects.New<sops.ISops>(new Sops()));

            icl.SopsHandling.ReadSopsData(read);

            Assert.False(icl.SopsHandling.SdpErrorInformation.HasError);
            Dictionary<byte, IcsEcu> ecus = null;
            // GetEcus fills the dictionary passed by ref, keyed by unit address.
            read.GetEcus(ref ecus);
            Assert.Equal(new byte[] { 0x00, 0x03, 0x17, 0x27 }, ecus.Keys.OrderBy(a => a));
        }
    }
}
