/*
 * Tests Properties on config files written into fresh temp folders, one per test, named with a
 * GUID so that runs cannot see each other's files. The first test reads appSettings values, gets
 * an empty string for an absent key, and has IsTrue accept the stored "TRUE". The second shows
 * that SetPropertyValue adds a new key when the last constructor argument is true but leaves the
 * file unchanged when it is false.
 */
using System;
using System.IO;
using Ixrano.Sdp.ApplicationFramework;
using Xunit;

namespace Base.Tests
{
    // Properties keeps one static cache of opened files.
    [Collection("Settings")]
    public class ApplicationFrameworkTests
    {
        [Fact]
        public void ReadsSettingsFromTheConfigFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), "AppFw" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "SDP3Application.config"),
                "<?xml version='1.0' encoding='utf-8'?><configuration><appSettings>" +
                "<add key='MajorVersion' value='3' /><add key='Developer' value='TRUE' /></appSettings></configuration>");

            var properties = new Properties(dir, "SDP3Application.config", false);

            Assert.Equal("3", properties.Setting("MajorVersion"));
            Assert.Equal(string.Empty, properties.Setting("Missing"));
            Assert.True(properties.IsTrue("Developer"));
        }

        [Fact]
        public void AddsAMissingKeyOnlyWhenTheFileMayBeCreated()
        {
            var dir = Path.Combine(Path.GetTempPath(), "AppFw" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            new Properties(dir, "Global.config", true).SetPropertyValue("LastUser", "anna");
            // The copy makes Local.config an existing, readable file, so the missing Other key
            // afterwards comes from the false argument and not from an absent file.
            File.Copy(Path.Combine(dir, "Global.config"), Path.Combine(dir, "Local.config"));
            new Properties(dir, "Local.config", false).SetPropertyValue("Other", "x");

            Assert.Contains("anna", File.ReadAllText(Path.Combine(dir, "Global.config")));
            Assert.DoesNotContain("Other", File.ReadAllText(Path.Combine(dir, "Local.config")));
        }
    }
}
