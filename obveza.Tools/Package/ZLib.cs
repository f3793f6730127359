using System;
using System.IO;
using System.IO.Compression;

namespace obveza.Package
{
	/// <summary>
	/// Упаковка в памяти: 4 байта исходной длины (little-endian), за ними поток zlib (RFC 1950:
	/// заголовок 78 9C, deflate, adler32). Deflate делает System.IO.Compression.
	/// </summary>
	public static class ZLib
	{
		private const int LengthHeaderSize = 4;

		public static byte[] Compress( byte[] data )
		{
			using (var packed = new MemoryStream()) {
				packed.Write( BitConverter.GetBytes( (uint)data.Length ), 0, LengthHeaderSize );
				packed.WriteByte( 0x78 );
				packed.WriteByte( 0x9C );
				using (var deflate = new DeflateStream( packed, CompressionLevel.Optimal, true )) {
					deflate.Write( data, 0, data.Length );
				}
				uint adler = Adler32( data );
				packed.Write( new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4 );
				return packed.ToArray();
			}
		}

		/// <summary>
		/// The original length stored in front of the packed data; 0 when there is no header.
		/// </summary>
		public static uint UncompressDataLength( byte[] data )
		{
			return data == null || data.Length < LengthHeaderSize ? 0 : BitConverter.ToUInt32( data, 0 );
		}

		public static byte[] Uncompress( byte[] data, uint uncompressedLength )
		{
			var result = new byte[uncompressedLength];
			using (var packed = new MemoryStream( data, LengthHeaderSize + 2, data.Length - LengthHeaderSize - 2 ))
			using (var inflate = new DeflateStream( packed, CompressionMode.Decompress )) {
				int read = 0, n;
				while (read < result.Length && (n = inflate.Read( result, read, result.Length - read )) > 0) {
					read += n;
				}
				if (read != result.Length) {
					throw new InvalidDataException();
				}
			}
			return result;
		}

		private static uint Adler32( byte[] data )
		{
			uint a = 1, b = 0;
			foreach (byte x in data) {
				a = (a + x) % 65521;
				b = (b + a) % 65521;
			}
			return (b << 16) | a;
		}
	}
}
