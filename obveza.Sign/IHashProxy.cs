/*
 * Contract for hashing a byte array, a named file or a stream.
 */
using System.Security.Cryptography;

using System.IO;

namespace obveza.Sign
{
	public interface IHashProxy
	{
		byte[] HashMem(byte[] data);
		byte[] HashFile(string filename);
		byte[] HashStream(Stream hashed_stream);
	}
}
