using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;
using ExternalCommunicationServer;
using InterfaceBict;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ScommWrapper;
using ScommNative;
using Xunit;

namespace Product.Tests
{
    /// <summary>
    /// The bodywork unit's logic program, written by a BICT client and read back from the unit.
    /// </summary>
    [Collection("Simulation")]
    public class LogicProgramTests
    {
        [Fact]
        public unsafe void WrittenLogicProgramIsReadBackFromTheBodyworkUnit()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var session = ScommNative.Product.CreateDefault();
            ControlUnit bwe = ControlUnit.Create(session.Vehicle, 230, "BWE", "BODYWORK", "1876546");
            session.Vehicle.Units.Add(bwe);
            ISdpServer server = Connect(session, bwe);
            var contract = (IBict)Activator.CreateInstance(typeof(BictContract), true);
            var client = new ClientChannel();

            OperationContext.Current = new OperationContext((IContextChannel)client.GetTransparentProxy());
            try
            {
                contract.WriteLogicProgram("IF Lamp THEN Fan");
            }
            finally
            {
                OperationContext.Current = null;
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.Release();
            }

            // The reports come from the thread pool, each on its own: the final one need not come last.
            lock (client.Reports)
                Assert.Contains(client.Reports, r => r.Result == ProgressResult.Succeded);
            string program;
            Assert.Equal(0, contract.ReadLogicProgram(out program).ErrorCode);
            Assert.Equal("IF Lamp THEN Fan", program);
        }

        /// <summary>A client that times out on a progress report does not keep the write waiting.</summary>
        [Fact]
        public void WriteEndsWhenTheClientTimesOut()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var session = ScommNative.Product.CreateDefault();
            ControlUnit bwe = ControlUnit.Create(session.Vehicle, 230, "BWE", "BODYWORK", "1876546");
            session.Vehicle.Units.Add(bwe);
            Connect(session, bwe);
            var contract = (IBict)Activator.CreateInstance(typeof(BictContract), true);
            var client = new ClientChannel { TimesOut = true };

            var write = new Thread(() =>
            {
                OperationContext.Current = new OperationContext((IContextChannel)client.GetTransparentProxy());
                contract.WriteLogicProgram("IF Lamp THEN Fan");
            }) { IsBackground = true };
            try
            {
                write.Start();
                Assert.True(write.Join(10000));
            }
            finally
            {
                Ixrano.Sdp.Product.Enterprise.Manager.Instance.Release();
            }
        }

        /// <summary>
        /// The session connected, the product made over it with its SOPS published, and a started
        /// server for the unit in place of any earlier one at its address.
        /// </summary>
        internal static unsafe ISdpServer Connect(ScommNative.Product session, ControlUnit unit)
        {
            session.ConnectToCan();
            Ixrano.Sdp.Product.Enterprise.Manager.Instance.Release();
            Assert.NotNull(Ixrano.Sdp.Product.Enterprise.Manager.Instance.CreateProduct(IcsProduct.Marshal((IntPtr)Objects.New<byte>(session))).EvaluatedSops);
            IBSEcu manager = Ixrano.Sdp.Ecu.Factory.GetIBSManager();
            ISdpServer old = manager.GetSdpServer(unit.Address.ToString());
            if (old != null)
                manager.Release(old);
            ISdpServer server = manager.CreateSdpServer(IcsCommonEcu.Marshal((IntPtr)Objects.New<ICS_CommonECU>(session.Ecu(unit))));
            var ready = new ManualResetEvent(false);
            server.WorkerReady += (sender, e) => ready.Set();
            server.StartServerThread();
            ready.WaitOne(10000);
            return server;
        }

        /// <summary>The client's end of the duplex channel, as WCF hands it to the contract; it keeps each progress report.</summary>
        private class ClientChannel : RealProxy, IRemotingTypeInfo
        {
            public readonly List<InterfaceBict.Progress> Reports = new List<InterfaceBict.Progress>();

            public ClientChannel() : base(typeof(IContextChannel)) { }

            public string TypeName { get; set; }

            public bool TimesOut;

            public bool CanCastTo(Type fromType, object o) { return fromType == typeof(IProgressCallback) || fromType == typeof(IContextChannel); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "OnCallback")
                    lock (Reports)
                        Reports.Add((InterfaceBict.Progress)call.Args[0]);
                if (TimesOut)
                    return new ReturnMessage(new TimeoutException(), call);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
