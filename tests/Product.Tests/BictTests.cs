/*
 * Tests the BICT contract on a simulated session: reading the bodywork unit's hardware complete
 * number fails until a server for that unit is started, then returns the number the unit was
 * created with, 1876546.
 */
using System;
using ExternalCommunicationServer;
using InterfaceBict;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace Product.Tests
{
    /// <summary>
    /// Duplex WCF calls do not run under Mono, so the BICT contract is called directly, as WCF
    /// would for one client session.
    /// </summary>
    [Collection("Simulation")]
    public class BictTests
    {
        [Fact]
        public unsafe void BictRequestReadsTheBodyworkUnitsCompleteNumber()
        {
            var session = ScommNative.Product.CreateDefault();
            session.ConnectToCan();
            ControlUnit bwe = ControlUnit.Create(session.Vehicle, 230, "BWE", "BODYWORK", "1876546");
            session.Vehicle.Units.Add(bwe);
            // The true flag lets Activator use the contract's non-public constructor.
            var contract = (IBict)Activator.CreateInstance(typeof(BictContract), true);
            string completeNumber;

            // With no server for the unit yet, the call reports ErrorCode -1.
            Assert.Equal(-1, contract.GetHwCompleteNr(out completeNumber).ErrorCode);

            // A server is made from the unit's marshalled ECU and its thread started; after that
            // the same call returns 0.
            Ixrano.Sdp.Ecu.Factory.GetIBSManager().CreateSdpServer(IcsCommonEcu.Marshal((IntPtr)Objects.New<byte>(session.Ecu(bwe)))).StartServerThread();
            Assert.Equal(0, contract.GetHwCompleteNr(out completeNumber).ErrorCode);
            Assert.Equal("1876546", completeNumber);
        }

        [Fact]
        public void ManagerOpensTheBictChannel()
        {
            // Only the opening of the channel is checked; no request is sent over it.
            Assert.True(Ixrano.Sdp.ExternalCommunicationServer.Enterprise.Manager.CreateBictCommunication().InitializeCommunication());
        }
    }
}
