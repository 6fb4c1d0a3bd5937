/*
 * Encrypts strings symmetrically with Rijndael using keys derived from a password and salt, and
 * produces MD5 hex digests of text and files. The string Encrypt and Decrypt overloads step down
 * to the byte-array versions. Text is UTF-8 encoded, the key and then the IV are drawn from
 * PasswordDeriveBytes, and ciphertext travels as Base64. The shorter overloads fill in the class's
 * stored password and salt, so data encrypted with them can only be read back with the same
 * values.
 */
using System;
using System.Text;
using System.Data;
using System.Security.Cryptography;
using System.IO;
namespace NCommonLibrary
{
    public static class NSecurity
    {
        /// <summary>
        /// The stored password and salt used by the one- and two-argument overloads; the salt is
        /// UTF-8 encoded on each call.
        /// </summary>
        private static string _password = "PLACEHOLDER_PASSWORD";
        private static string _salt = "PLACEHOLDER_SALT";        
        /// <summary>
        /// RijndaelManaged defaults apply: a 128-bit block, CBC mode and PKCS7 padding. key must be
        /// 16, 24 or 32 bytes, and iv must be 16 bytes.
        /// </summary>
        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
        {
            using (MemoryStream ms = new MemoryStream(data.Length))
            {
                using (RijndaelManaged rijndael = new RijndaelManaged())
                {
                    using (CryptoStream cs = new CryptoStream(ms, rijndael.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                        // Writes the final padded block before the stream is disposed. ms.ToArray
                        // still works after the MemoryStream is closed.
                        cs.FlushFinalBlock();
                    }
                }
                return ms.ToArray();
            }
        }
        public static string Encrypt(string data, string password, byte[] salt)
        {
            // The 32 key bytes and the 16 IV bytes come from successive GetBytes calls on one
            // instance, so Decrypt must request them in the same order and sizes to get the same
            // key and IV.
            PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(password, salt);
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data), passwordDeriveBytes.GetBytes(32), passwordDeriveBytes.GetBytes(16)));
        }
        public static string Encrypt(string data, string password)
        {
            return Encrypt(data, password, Encoding.UTF8.GetBytes(_salt));
        }
        public static string Encrypt(string data)
        {
            return Encrypt(data, _password, Encoding.UTF8.GetBytes(_salt));
        }
        public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
        {
            // PKCS7 padding makes the plaintext shorter than the ciphertext, so a buffer of
            // data.Length is large enough. It is then trimmed to the byte count the Read call
            // returns. A wrong key or IV usually makes padding removal throw
            // CryptographicException.
            byte[] decryptBytes = new byte[data.Length];
            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (ICryptoTransform transform = rijndael.CreateDecryptor(key, iv))
                    {
                        using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Read))
                        {
                            Array.Resize(ref decryptBytes, cs.Read(decryptBytes, 0, decryptBytes.Length));
                        }
                    }
                }
            }
            return decryptBytes;
        }
        public static string Decrypt(string data, string password, byte[] salt)
        {
            PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(password, salt);
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(data), passwordDeriveBytes.GetBytes(32), passwordDeriveBytes.GetBytes(16)));
        }
        public static string Decrypt(string data, string password)
        {
            return Decrypt(data, password, Encoding.UTF8.GetBytes(_salt));
        }
        public static string Decrypt(string data)
        {
            return Decrypt(data, _password, Encoding.UTF8.GetBytes(_salt));
        }
        /// <summary>
        /// Hashes the ASCII bytes of data, so characters outside ASCII become '?' before hashing,
        /// then formats the 16-byte digest with GetHexString.
        /// </summary>
        public static string GetHash(String data)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(data);
            return GetHexString(md5.ComputeHash(bytes));
        }
        /// <summary>
        /// Writes each byte as two uppercase hex digits, high nibble first, with a dash after every
        /// second byte except the last: the bytes 0x1A, 0x2B, 0x3C give "1A2B-3C", and an MD5
        /// digest gives eight four-digit groups.
        /// </summary>
        public static string GetHexString(byte[] bt)
        {
            string s = string.Empty;
            for (int i = 0; i < bt.Length; i++)
            {
                int n1 = bt[i] & 15;
                int n2 = (bt[i] >> 4) & 15;
                if (n2 > 9)
                    s += (char)(n2 - 10 + 'A');
                else
                    s += n2.ToString();
                if (n1 > 9)
                    s += (char)(n1 - 10 + 'A');
                else
                    s += n1.ToString();
                if ((i + 1) != bt.Length && (i + 1) % 2 == 0) s += "-";
            }
            return s;
        }
        /// <summary>
        /// Streams the file through a 1,200,000-byte buffer into MD5 and returns 32 uppercase hex
        /// digits without dashes, a different layout from GetHash.
        /// </summary>
        public static string GetChecksum(string file)
        {
            using (var md5 = MD5.Create())
            {
                using (var bstream = new BufferedStream(File.OpenRead(file), 1200000))
                {
                    return BitConverter.ToString(md5.ComputeHash(bstream)).Replace("-", String.Empty);
                }

            }
        }
    }
}
