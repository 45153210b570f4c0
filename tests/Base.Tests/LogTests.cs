/*
 * Routes log lines to files. Error lines, and developer lines for unregistered targets, go to the
 * main log. A target registered with RegisterLogFile gets its own file in the main log's folder.
 * The log is static, so the path is set first and cleared at the end.
 */
using System;
using System.IO;
using Ixrano.Sdp.LogHandler;
using Xunit;

namespace Base.Tests
{
    // Log is process-wide: no other test may write while this one counts lines.
    [CollectionDefinition("Log", DisableParallelization = true)]
    public class LogCollection
    {
    }

    [Collection("Log")]
    public class LogTests
    {
        [Fact]
        public void WritesLinesToTheMainFileAndATargetFileBesideIt()
        {
            var dir = Path.Combine(Path.GetTempPath(), "LogTests" + Guid.NewGuid().ToString("N"));
            var main = Path.Combine(dir, "MIROTO.log");
            Log.SetLogPath(main);
            Log.RegisterLogEvents();
            Log.RegisterLogFile("SDP3Server.log", LogTarget.SdpAppDeveloper);

            Log.WriteErrorLogEvent("disk full", "Supervision");
            Log.WriteDeveloperLogEvent(LogTarget.SdpAppDeveloper, "server created");
            // Internal has no file of its own, so this line lands in the main log as the second of
            // its two lines.
            Log.WriteDeveloperLogEvent(LogTarget.Internal, "not registered");

            var lines = File.ReadAllLines(main);
            Assert.Equal(2, lines.Length);
            Assert.Contains("Error Supervision: disk full", lines[0]);
            Assert.EndsWith("Developer: not registered", lines[1]);
            Assert.EndsWith("Developer: server created", File.ReadAllText(Path.Combine(dir, "SDP3Server.log")).TrimEnd());
            Log.SetLogPath(null);
            Directory.Delete(dir, true);
        }
    }
}
