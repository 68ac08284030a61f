/*
 * Checks that Encrypt hides the text and Decrypt gives it back with the same password.
 */
using System;
using Xunit;

namespace IxleMex.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void DecryptGivesBackTheClearTextOnlyWithTheSamePassword()
        {
            var service = new IxleMex();
            string cipher = service.Encrypt("سلام 123", "secret");

            Assert.NotEqual("سلام 123", cipher);
            Assert.Equal("سلام 123", service.Decrypt(cipher, "secret"));
            string wrong;
            // A wrong password may throw CryptographicException or return other text. Both count
            // as a pass, so the exception becomes null.
            try { wrong = service.Decrypt(cipher, "other"); }
            catch (System.Security.Cryptography.CryptographicException) { wrong = null; }
            Assert.NotEqual("سلام 123", wrong);
        }
    }
}
