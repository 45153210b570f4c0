/*
 * The static constructor writes SDP3Application.config and LogHandler.config into a fresh temp
 * folder and makes that folder the current directory before any test runs. The tests then check
 * that Starter reads its mode, skin and log path from those settings, and that InitializeLogging
 * writes log files named in LogHandler.config under the log folder. The last test checks that
 * ApplicationModelWrapper follows authentication events until ViewClosing.
 */
using System;
using System.IO;
using Ixrano.Sdp.Application;
using Ixrano.Sdp.Application.User;
using Ixrano.Sdp.Authorizer.AuthorizerUI;
using Ixrano.Sdp.Authorizer.Enterprise;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.LogHandler;
using Xunit;

namespace Start.Tests
{
    public class StarterTests
    {
        /// <summary>
        /// A GUID in the name gives each run its own folder.
        /// </summary>
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "StartTests" + Guid.NewGuid().ToString("N"));

        // PropertiesHandler opens SDP3Application.config and LogHandler.config in the current directory
        // when it is first used, so both are written there before any test touches it.
        static StarterTests()
        {
            Directory.CreateDirectory(Folder);
            // LogFilePath ends in "/log/", and the logging test looks for its files under that
            // folder.
            WriteConfig("SDP3Application.config", "DeveloperMode", "True", "Skin", "None", "LogFilePath", Folder + "/log/");
            WriteConfig("LogHandler.config", "SDP3Tool", "MIROTO.log", "Communication", "Communication.log");
            Environment.CurrentDirectory = Folder;
        }

        static void WriteConfig(string name, params string[] keyValues)
        {
            string settings = "";
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                // Arguments are taken in pairs: ("Skin", "None") becomes <add key="Skin"
                // value="None" />. An odd count throws at keyValues[i + 1].
                settings += string.Format("<add key=\"{0}\" value=\"{1}\" />", keyValues[i], keyValues[i + 1]);
            }
            File.WriteAllText(Path.Combine(Folder, name), "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" + settings + "</appSettings></configuration>");
        }

        [Fact]
        public void Starter_ReadsModeSkinAndLogPathFromSettings()
        {
            var starter = new Starter();

            // DeveloperMode "True" gives the Development mode.
            Assert.Equal(Starter.ExecutionMode.Development, starter.Mode);
            Assert.Equal(Starter.Skin.None, starter.DefaultSkin);
            Assert.Equal(Folder + "/log/", starter.LogFilePath);
        }

        [Fact]
        public void InitializeLogging_WritesLogFilesOfLogHandlerConfigIntoLogFolder()
        {
            new Starter().InitializeLogging();

            Log.WriteInfoLogEvent("started");
            // Info events go to the file set under the SDP3Tool key, MIROTO.log. Communication
            // developer events go to Communication.log.
            Log.WriteDeveloperLogEvent(LogTarget.Communication, "connected");

            Assert.Contains("started", File.ReadAllText(Path.Combine(Folder, "log", "MIROTO.log")));
            Assert.Contains("connected", File.ReadAllText(Path.Combine(Folder, "log", "Communication.log")));
        }

        [Fact]
        public void ApplicationModelWrapper_FollowsAuthenticationStatus()
        {
            var wrapper = new ApplicationModelWrapper();
            string changed = null;
            // Only the name of the last property change is kept.
            wrapper.PropertyChanged += (s, e) => changed = e.PropertyName;

            EventManager.Invoke("Authorizer.AuthenticationStatus", this, new GenericEventArgs<LicenseValidityStatus>(LicenseValidityStatus.AUTHORIZED));
            Assert.True(wrapper.IsAuthorized);
            Assert.Equal("IsAuthorized", changed);

            // As BootStrapper starts it: the Authorizer finds no licence and withdraws the authorization
            AuthorizerUserManager.Instance.StartAuthorization();
            Assert.False(wrapper.IsAuthorized);
            Assert.Equal(string.Empty, wrapper.GetPermissionLevel());

            // After ViewClosing, a later AUTHORIZED event no longer changes the wrapper.
            wrapper.ViewClosing();
            EventManager.Invoke("Authorizer.AuthenticationStatus", this, new GenericEventArgs<LicenseValidityStatus>(LicenseValidityStatus.AUTHORIZED));
            Assert.False(wrapper.IsAuthorized);
        }
    }
}
