/*
 * Parses startup argument lists with the shared ParseArgumentHandler instance. Because it is a
 * singleton, each test checks the state left by its own parse.
 */
using System.Collections.Generic;
using System.IO;
using MIROTO;
using Xunit;

namespace Start.Tests
{
    public class ParseArgumentTests
    {
        [Fact]
        public void Parse_JobTypeSpaAndDemoFile_AreTaken()
        {
            // GetTempFileName creates the file, so "-DF" is given a path that exists.
            string demoFile = Path.GetTempFileName();
            var handler = ParseArgumentHandler.Instance;

            // Each flag is followed by its value, and each value ends up in its own property.
            Assert.True(handler.ParseStartupParameters(new List<string> { "-JT", "repair", "-SPA", "ok", "-DF", demoFile }));
            Assert.Equal("repair", handler.JobType);
            Assert.Equal("ok", handler.SpaActionType);
            Assert.Equal(demoFile, handler.DemoFile);
        }

        [Fact]
        public void Parse_UnknownFlagOrJobType_Fails()
        {
            var handler = ParseArgumentHandler.Instance;

            // An unknown flag and an unknown job type both make the parse fail, and both are
            // reported in DisplayText. JobType stays "" rather than taking the rejected value.
            Assert.False(handler.ParseStartupParameters(new List<string> { "-X", "-JT", "Drive" }));
            Assert.Contains("UNKNOWN PARAMETER", handler.DisplayText);
            Assert.Contains("Job type not found ==> Drive", handler.DisplayText);
            Assert.Equal("", handler.JobType);
        }
    }
}
