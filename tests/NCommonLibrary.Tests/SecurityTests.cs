/*
 * Checks the text form of the hash and checksum output, and checks encryption round trips with the
 * default key and with explicit passwords.
 */
using System.IO;
using System.Security.Cryptography;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void HashesAndChecksums()
        {
            // GetHash gives the same uppercase hex digits as GetChecksum of a file with the same
            // content, grouped by four with dashes.
            Assert.Equal("9001-5098-3CD2-4FB0-D696-3F7D-28E1-7F72", NSecurity.GetHash("abc"));
            // A dash follows every two bytes.
            Assert.Equal("0AFF-10", NSecurity.GetHexString(new byte[] { 0x0A, 0xFF, 0x10 }));
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", NSecurity.GetChecksum(file));
        }

        [Fact]
        public void DecryptGivesBackExactlyWhatWasEncrypted()
        {
            // Accented text longer than one block checks that non-ASCII characters and padding
            // survive the round trip.
            string text = "Grüße aus Köln, ça va? Ünïcode längér than one block";
            Assert.Equal(text, text.Encrypt().Decrypt());
            string cipher = NSecurity.Encrypt(text, "pw1");
            Assert.Equal(text, NSecurity.Decrypt(cipher, "pw1"));
            // A wrong password may either throw or give different text, and both outcomes pass.
            string wrong = null;
            try
            {
                wrong = NSecurity.Decrypt(cipher, "pw2");
            }
            catch (CryptographicException)
            {
            }
            Assert.NotEqual(text, wrong);
        }
    }
}
