/*
 * Runs a local rebuild service on a loopback port over a temporary folder of orders and drives the
 * proxy against it: system test, download of an order over the SOPS file, commit, then the errors
 * for a repeated commit and an unknown order.
 */
using System.IO;
using RebuildWebServiceProxy;
using Xunit;

namespace Product.Tests
{
    public class RebuildProxyTests
    {
        [Fact]
        public void RebuildOrderIsDownloadedAndCommittedThroughTheLocalService()
        {
            string orders = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Order RB1001 holds three bytes and the SOPS file five, so reading back three bytes
            // shows the download replaced it.
            File.WriteAllBytes(Path.Combine(orders, "RB1001"), new byte[] { 1, 2, 3 });
            string sops = Path.Combine(orders, "downloaded.sops");
            File.WriteAllBytes(sops, new byte[] { 9, 9, 9, 9, 9 });
            // The proxy is given no address, so the test expects it to reach the service at this
            // URL; using stops the service afterwards.
            using (var service = new RebuildService.RebuildService("http://127.0.0.1:3031/aMaps/WS_aMaps/", orders))
            {
                service.Start();
                var proxy = new RebuildProxy();

                Assert.Equal(RebuildProxy.SystemTest.OK, proxy.systemTest());
                Assert.Equal(RebuildProxy.DownloadSOPS.OK, proxy.downloadSOPS("RB1001", sops, "workshop"));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(sops));
                Assert.Equal(RebuildProxy.CommitRebuild.OK, proxy.commitRebuild("RB1001", "workshop"));
                Assert.True(service.IsCommitted("RB1001"));

                // A second commit of the same order returns NoReferenceNo.
                Assert.Equal(RebuildProxy.CommitRebuild.NoReferenceNo, proxy.commitRebuild("RB1001", "workshop"));
                Assert.Equal(RebuildProxy.DownloadSOPS.NoSOPS, proxy.downloadSOPS("RB9999", sops, "workshop"));
                // After the failed download, GetError holds a message naming the unknown order.
                Assert.Contains("Unknown rebuild order RB9999", proxy.GetError());
            }
        }
    }
}
