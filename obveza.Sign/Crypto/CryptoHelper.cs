using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace obveza.Crypto
{
    /// <summary>
    /// Keeps the transport credentials of the configuration encrypted. A value is stored as
    /// Base64(IV + AES-256-CBC of its UTF-8 text) under the application's one key, so every
    /// workstation that reads the configuration can decrypt it. Null or empty stays as it is.
    /// </summary>
    public static class CryptoHelper
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("obveza.Crypto/transport-credentials"));

        public static string EncryptAes(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(value);
                        cs.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// label names the value (e.g. "Login to access app:") in the error when the stored text
        /// is not a value that EncryptAes wrote.
        /// </summary>
        public static string DecryptAes(string encrypted, string label)
        {
            if (string.IsNullOrEmpty(encrypted))
                return encrypted;

            try
            {
                byte[] data = Convert.FromBase64String(encrypted);
                using (Aes aes = Aes.Create())
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    if (data.Length <= iv.Length)
                        throw new CryptographicException("The value is too short.");
                    Array.Copy(data, iv, iv.Length);
                    aes.Key = Key;
                    aes.IV = iv;
                    using (ICryptoTransform dec = aes.CreateDecryptor())
                    {
                        byte[] plain = dec.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException)
            {
                throw new CryptographicException(label + " " + e.Message, e);
            }
        }

        public static SecureString GetSecureString(string encrypted, string label)
        {
            return Encrypt(DecryptAes(encrypted, label));
        }

        /// <summary>
        /// The plain text as a read-only SecureString, which keeps it encrypted in memory.
        /// </summary>
        public static SecureString Encrypt(string value)
        {
            var secure = new SecureString();
            foreach (char c in value ?? string.Empty)
                secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }
    }
}
