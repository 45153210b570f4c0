/*
 * Checks that PrintModelWrapper.SaveFilePath gives back a set folder only while that folder
 * exists, and the Documents folder otherwise. The check is made again on every read.
 */
using System;
using System.IO;
using Ixrano.Sdp.Print.User;
using Xunit;

namespace UI.Tests
{
    public class PrintSaveFilePathTests
    {
        [Fact]
        public void SaveFilePathKeepsAnExistingFolderElseFallsBackToDocuments()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            PrintModelWrapper wrapper = PrintModelWrapper.Instance();
            string folder = Path.Combine(Path.GetTempPath(), "UI.Tests." + Guid.NewGuid().ToString("N"));

            wrapper.SaveFilePath = folder;
            // The folder has not been created yet, so Documents comes back.
            Assert.Equal(documents, wrapper.SaveFilePath);

            Directory.CreateDirectory(folder);
            try
            {
                // Once the folder exists, a further Instance() call reads the stored path.
                Assert.Equal(folder, PrintModelWrapper.Instance().SaveFilePath);
            }
            finally
            {
                Directory.Delete(folder);
            }
            // After deletion, the same setting reads as Documents again.
            Assert.Equal(documents, wrapper.SaveFilePath);
        }
    }
}
