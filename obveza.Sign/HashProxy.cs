/*
 * A static front for hashing that forwards every call to one shared HashProxySignature created
 * when the type is first used. CompareHash compares two hash byte arrays.
 */
using obveza.Sign.Properties;
using System.IO;

namespace obveza.Sign
{
    public static class HashProxy
    {
        public const int HASHLEN = 32;

        private static IHashProxy _proxyInstance = new HashProxySignature();

        public static byte[] HashMem(byte[] data)
        {
            return _proxyInstance.HashMem(data);
        }

        public static byte[] HashFile(string filename)
        {
            return _proxyInstance.HashFile(filename);
        }

        public static byte[] HashStream(Stream hashed_stream)
        {
            return _proxyInstance.HashStream(hashed_stream);
        }

        /// <summary>
        /// Returns false if either array is null, even when both are, or if the lengths differ.
        /// Otherwise it returns false at the first differing byte. For example, {1,2} and {1,3}
        /// fail at index 1.
        /// </summary>
        public static bool CompareHash(byte[] h1, byte[] h2)
        {
            if (h1 == null || h2 == null)
            {
                return false;
            }
            if (h1.Length != h2.Length)
            {
                return false;
            }
            for (int i = 0; i < h1.Length; i++)
            {
                if (h1[i] != h2[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
