namespace CyriFen {
    using System;
    using System.Text;
    using System.Security.Cryptography;

    /// <summary>
    /// Encrypt and decrypt strings.
    /// </summary>
    public class AES {
        /// <summary>
        /// Set once by the static constructor before any static method of this class runs.
        /// </summary>
        private static string defaultKey;
        private static byte[] defaultIV;
        public AES() { }
        /// <summary>
        /// The IV must be 16 bytes to match Rijndael's default 128-bit block size; any other length
        /// makes the Key/IV setup throw.
        /// </summary>
        static AES() { defaultKey = "KEY_PLACEHOLDER"; defaultIV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER16"); }

        /// <summary>
        /// Decrypt with the default key.
        /// </summary>
        /// <param name="decryptString">decrypt string.</param>
        /// <returns>decrypted stirng.</returns>
        public static string DESDecrypt(string decryptString) { return DESDecrypt(decryptString, defaultKey); }

        /// <summary>
        /// Decrypt
        /// </summary>
        /// <param name="decryptString">decrypt string.</param>
        /// <param name="decryptKey">Secret key.</param>
        /// <returns>decrypted stirng.</returns>
        public static string DESDecrypt(string decryptString, string decryptKey) {
            string result = "";
            try {
                // setting the secret key
                decryptKey = Utils.SubString(decryptKey, 32, "");
                // Padding guarantees at least 32 characters; e.g. "abc" becomes "abc" plus 29
                // spaces, giving a 32-byte (256-bit) key when the characters are ASCII. Non-ASCII
                // characters encode to more than one UTF-8 byte, giving an invalid key size that
                // throws.
                decryptKey = decryptKey.PadRight(32, ' ');
                ICryptoTransform transform;
                var rijndael = new RijndaelManaged();
                rijndael.Key = Encoding.UTF8.GetBytes(decryptKey);
                rijndael.IV = defaultIV;
                transform = rijndael.CreateDecryptor();
                byte[] inputBytes; byte[] outputBytes;
                // Null or malformed Base64 throws here and ends in the catch below.
                inputBytes = Convert.FromBase64String(decryptString);
                // Uses the default PKCS7 padding; a wrong key or IV usually fails the padding
                // check and throws.
                outputBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
                result = Encoding.UTF8.GetString(outputBytes);
            } catch (Exception ex) {
                Err.ErrString = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Encrypt with the default key.
        /// </summary>
        /// <param name="encryptString">Encrypt string.</param>
        /// <returns>Encrypted string.</returns>
        public static string DESEncrypt(string encryptString) { return DESEncrypt(encryptString, defaultKey); }

        /// <summary>
        /// Encrypt
        /// </summary>
        /// <param name="encryptString">encrypt string</param>
        /// <param name="encryptKey">secret key</param>
        /// <returns></returns>
        public static string DESEncrypt(string encryptString, string encryptKey) {
            // setting the secret key
            encryptKey = Utils.SubString(encryptKey, 32, "");
            encryptKey = encryptKey.PadRight(32, ' ');
            ICryptoTransform transform;
            var rijndael = new RijndaelManaged();
            // Only the first 32 characters are used, matching the 32 characters the decrypt side
            // keeps.
            rijndael.Key = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 32));
            rijndael.IV = defaultIV;
            transform = rijndael.CreateEncryptor();
            byte[] inputBytes; byte[] outputBytes;
            inputBytes = Encoding.UTF8.GetBytes(encryptString);
            outputBytes = transform.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
            // Output is padded to whole 16-byte blocks and then Base64-encoded; e.g. 5 input bytes
            // give 16 cipher bytes and 24 characters.
            return Convert.ToBase64String(outputBytes);
        }

        /// <summary>
        /// MD5 hash
        /// </summary>
        /// <param name="str">raw string.</param>
        /// <returns>Hashed string.</returns>
        public static string MD5(string str) { byte[] bytes = Encoding.Default.GetBytes(str); bytes = new MD5CryptoServiceProvider().ComputeHash(bytes); string hex = ""; for (int i = 0; i < bytes.Length; i++) hex += bytes[i].ToString(LockGuard.LockChecker.DecodeBase64Text("eAA=")).PadLeft(2, '0'); return hex; }

        /// <summary>
        /// SHA256 hash
        /// </summary>
        /// <param name="str">raw string.</param>
        /// <returns>Hashed string.</returns>
        public static string SHA256(string str) { var bytes = Encoding.UTF8.GetBytes(str); SHA256Managed sha = new SHA256Managed(); return Convert.ToBase64String(sha.ComputeHash(bytes)); }

        /// <summary>
        /// 三重加密
        /// </summary>
        /// <param name="EncryptString">加密内容</param>
        /// <param name="EncryptKey1">密钥1</param>
        /// <param name="EncryptKey2">密钥2</param>
        /// <param name="EncryptKey3">密钥3</param>
        /// <returns></returns>
        public static string DES3Encrypt(string EncryptString, string EncryptKey1, string EncryptKey2, string EncryptKey3) {
            // Keys are applied 3, 2, 1; each pass Base64-encodes the previous result, so the
            // output grows with every layer.
            var result = ""; try { result = DESEncrypt(EncryptString, EncryptKey3); result = DESEncrypt(result, EncryptKey2); result = DESEncrypt(result, EncryptKey1); } catch (Exception ex) { throw ex; }
            return result;
        }
        /// <summary>
        /// 三重解密
        /// </summary>
        /// <param name="DecryptString">解密内容</param>
        /// <param name="DecryptKey1">密钥1</param>
        /// <param name="DecryptKey2">密钥2</param>
        /// <param name="DecryptKey3">密钥3</param>
        /// <returns></returns>
        public static string DES3Decrypt(string DecryptString, string DecryptKey1, string DecryptKey2, string DecryptKey3) {
            // Keys are applied 1, 2, 3, the reverse of DES3Encrypt, so the same three keys must be
            // passed in the same positions. An inner failure does not throw, because DESDecrypt
            // returns "" instead.
            var result = ""; try { result = DESDecrypt(DecryptString, DecryptKey1); result = DESDecrypt(result, DecryptKey2); result = DESDecrypt(result, DecryptKey3); } catch (Exception ex) { throw ex; }
            return result;
        }
    }
}
