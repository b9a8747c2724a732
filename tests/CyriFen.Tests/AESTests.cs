/*
 * Tests AES round trips, key handling and hash output formats through its static calls. The class
 * joins the "Err" collection so that xUnit does not run it in parallel with ConfigTests, because
 * both reset and then read the shared static Err.ErrString.
 */
namespace CyriFen.Tests {
    using Xunit;

    /// <summary>
    /// Encryption and hashing; shares the collection of the tests that read Err.ErrString.
    /// </summary>
    [Collection("Err")]
    public class AESTests {
        [Fact]
        public void DefaultKeyRoundTripsAndRejectsBadInput() {
            Assert.Equal("hello world", AES.DESDecrypt(AES.DESEncrypt("hello world")));
            Assert.Equal("Grüße, 世界", AES.DESDecrypt(AES.DESEncrypt("Grüße, 世界")));
            // ErrString is cleared first, so the NotNull check proves that this failing call set
            // it, not an earlier test.
            Err.ErrString = null;
            Assert.Equal("", AES.DESDecrypt("not base64!"));
            Assert.NotNull(Err.ErrString);
        }

        [Fact]
        public void CallerKeyKeepsItsFirst32Characters() {
            string key = "0123456789abcdef0123456789ABCDEF";
            string secret = AES.DESEncrypt("meet at noon", key);
            Assert.Equal("meet at noon", AES.DESDecrypt(secret, key));
            // The key passes with extra text after its 32nd character, so those characters must
            // have no effect on decryption.
            Assert.Equal("meet at noon", AES.DESDecrypt(secret, key + "ignored tail"));
            Assert.NotEqual("meet at noon", AES.DESDecrypt(secret, "another key"));
        }

        [Fact]
        public void ThreeKeysRoundTripOnlyInTheirPositions() {
            string secret = AES.DES3Encrypt("layered text", "one", "two", "three");
            Assert.Equal("layered text", AES.DES3Decrypt(secret, "one", "two", "three"));
            // Swapping the first and third keys must not give the text back, so the position of
            // each key matters.
            Assert.NotEqual("layered text", AES.DES3Decrypt(secret, "three", "two", "one"));
        }

        [Fact]
        public void MD5GivesLowercaseHex() {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", AES.MD5("abc"));
        }

        [Fact]
        public void SHA256GivesBase64() {
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", AES.SHA256("abc"));
        }
    }
}
