/*
 * Encrypts a temp text file with a fixed key and IV, then decrypts it with the same pair and
 * compares the text.
 */
using System.IO;
using System.Text;
using Ixrano.Scop.Encryption;
using Xunit;

namespace Base.Tests
{
    public class RijndaelSampleTests
    {
        [Fact]
        public void EncryptedFileDecryptsToTheSameText()
        {
            // A test key of the test's own; the product's keys stay placeholders.
            byte[] key = Encoding.ASCII.GetBytes("0123456789abcdef0123456789abcdef");
            // ASCII gives one byte per character, so the key above is 32 bytes and this IV is 16.
            byte[] iv = Encoding.ASCII.GetBytes("fedcba9876543210");
            string plain = Path.GetTempFileName(), coded = Path.GetTempFileName();
            File.WriteAllText(plain, "gear;ratio\n1;3.5\n");
            Assert.True(RijndaelSample.EncryptTextToFile(plain, coded, key, iv));
            // Coded output that differs from the plain text shows the file was actually
            // transformed.
            Assert.NotEqual(File.ReadAllText(plain), File.ReadAllText(coded));
            Assert.Equal("gear;ratio\n1;3.5\n", RijndaelSample.DecryptTextFromFile(coded, key, iv));
        }
    }
}
