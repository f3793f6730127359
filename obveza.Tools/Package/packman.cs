using System;
using obveza.Package;
using obveza.Tools.Properties;

namespace obveza.Tools.Package {
    /// <summary>
    /// Provides packing and unpacking of in-memory image of data using ZLIB library
    /// 
    /// Always locks for thread safety
    /// 
    /// Maximum packed/unpacked size is MaxDataSize (defined from outside - 1000Mb default)
    /// </summary>
    public static class Packman {

        /// <summary>
        /// One lock is shared by packing and unpacking, so only one ZLib call runs at a time across
        /// all threads.
        /// </summary>
        private static readonly Object _packmanLock = new Object();

        /// <summary>
        /// This limit applies to the raw input when packing and to the declared output when
        /// unpacking. A change affects every caller in the process.
        /// </summary>
        public static long MaxDataSize { get; set; } = 1000L * 1024 * 1024; // 1000Mb

        /// <summary>
        /// Pack obtained in-memory data
        /// </summary>
        /// <param name="data">Data to pack</param>
        /// <returns>Packed data</returns>
        public static byte[] PackMemory(byte[] data) {
            // Null and empty input are both rejected before any size check is made.
            if (data == null || data.Length == 0) {
                throw new ObvezaApplicationException(Resource.PackmanNoData);
            }
            if (data.Length > MaxDataSize) {
                throw new ObvezaApplicationException(
                    string.Format(Resource.PackmanPackingDataSizeExceeds, data.Length, MaxDataSize));
            }
            lock (_packmanLock) {
                return ZLib.Compress(data);
            }
        }

        public static byte[] UnpackMemory(byte[] data) {
            // The length comes from the packed data itself. It is checked against the limit before
            // any output buffer is allocated.
            UInt32 uncompressedLength = ZLib.UncompressDataLength(data);
            // A length of zero is rejected here, so an empty result is never returned.
            if (uncompressedLength == 0 || uncompressedLength > MaxDataSize) {
                throw new ObvezaApplicationException(
                    string.Format(Resource.PackmanUnpackingDataSizeExceeds, uncompressedLength, MaxDataSize));
            }
            lock (_packmanLock) {
                return ZLib.Uncompress(data, uncompressedLength);
            }
        }

        public static void PackFile(string dataFilename, string packedFilename) {
            // The whole file is read into memory, so the file size is limited by MaxDataSize.
            byte[] content = PackMemory(System.IO.File.ReadAllBytes(dataFilename));
            System.IO.File.WriteAllBytes(packedFilename, content);
        }

        public static void UnpackFile(string packedFilename, string dataFilename) {
            byte[] content = UnpackMemory(System.IO.File.ReadAllBytes(packedFilename));
            System.IO.File.WriteAllBytes(dataFilename, content);
        }
    }
}
