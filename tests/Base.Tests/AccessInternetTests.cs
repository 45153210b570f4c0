/*
 * Checks that the CheckInternet singleton raises InternetConnectionStatusChangedEvent with
 * NewValue true and OldValue false when InternetStatusHost in the shared application settings
 * changes from an unresolvable name to a loopback address.
 */
using System.Threading;
using Ixrano.Sdp.AccessInternet;
using Ixrano.Sdp.ApplicationFramework;
using Xunit;

namespace Base.Tests
{
    [Collection("Settings")]
    public class AccessInternetTests
    {
        [Fact]
        public void RaisesTheChangeEventWhenTheStatusHostBecomesReachable()
        {
            // "a..b" fails in the local resolver and 127.0.0.1 resolves locally: no network is used.
            var settings = PropertiesHandler.CurrentSdp3ApplicationConfig.AppSettings.Settings;
            settings.Remove("InternetStatusHost");
            settings.Add("InternetStatusHost", "a..b");
            var online = new ManualResetEvent(false);
            InternetConnectionEventArgs args = null;
            CheckInternet.Instance.InternetConnectionStatusChangedEvent += (sender, e) =>
            {
                if (e.NewValue) { args = e; online.Set(); }
            };
            Thread.Sleep(500);

            settings["InternetStatusHost"].Value = "127.0.0.1";

            // WaitOne gives false after ten seconds without an online event, which fails the test
            // before args is read.
            Assert.True(online.WaitOne(10000));
            Assert.False(args.OldValue);
        }
    }
}
