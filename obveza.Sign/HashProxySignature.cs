/*
 * Computes hashes through the Vcpia2 library with a fixed algorithm OID. One VcertObject is set up
 * minimally in the constructor and uninitialized in the finalizer. Calls into it are serialized by
 * a lock, because the object and its StreamHashCtx are shared by every call.
 */
using obveza.Sign.Properties;
using obveza.Vcpia2;
using System;
using System.IO;

namespace obveza.Sign
{
    public class HashProxySignature : IHashProxy
    {
        private static readonly string AlgorithmOID = "1.2.643.7.1.1.2.2";
        /// <summary>
        /// One context is reused by HashMem and HashStream under _signatureLock. HashFile passes
        /// the OID directly instead of using it.
        /// </summary>
        private readonly StreamHashCtx _hashContext = new StreamHashCtx(AlgorithmOID);
        private readonly VcertObject _vCertObjectReference = new VcertObject();
        private readonly object _signatureLock = new object();

        internal HashProxySignature()
        {
            _vCertObjectReference.InitMinimal();
        }

        /// <summary>
        /// Releases the library object only when the garbage collector finalizes this instance.
        /// </summary>
        ~HashProxySignature()
        {
            _vCertObjectReference.UnInitialize();
        }

        public byte[] HashMem(byte[] data)
        {
            lock (_signatureLock)
            {
                return _vCertObjectReference.StreamHashMem(_hashContext, data, true);
            }
        }

        public byte[] HashFile(string filename)
        {
            lock (_signatureLock)
            {
                return _vCertObjectReference.StreamHashFile(AlgorithmOID, filename);
            }
        }

        /// <summary>
        /// Reads everything from the current position to the end into memory before hashing. For
        /// example, Length 100 and Position 40 give a 60-byte buffer. The loop is there because
        /// Read may return fewer bytes than asked. A return of 0 ends the loop early, and the
        /// missing bytes then raise IOException.
        /// </summary>
        public byte[] HashStream(Stream hashed_stream)
        {
            if (hashed_stream == null)
            {
                throw new ArgumentNullException(nameof(hashed_stream));
            }
            if (!hashed_stream.CanRead)
            {
                throw new ArgumentException(Resource.obvezaSignStreamMustBeReadable, nameof(hashed_stream));
            }
            int bytesCountToRead = (int)(hashed_stream.Length - hashed_stream.Position);
            int currentPosition = 0;
            byte[] temporaryDataBuffer = new byte[bytesCountToRead];
            while (bytesCountToRead > 0)
            {
                int bytesFactCountToRead = hashed_stream.Read(temporaryDataBuffer, currentPosition, bytesCountToRead);
                if (bytesFactCountToRead == 0)
                {
                    break;
                }

                currentPosition += bytesFactCountToRead;
                bytesCountToRead -= bytesFactCountToRead;
            }

            if (bytesCountToRead > 0)
            {
                throw new IOException(Resource.obvezaSignStreamReadingIsIncomplete);
            }
            // The lock is taken only for the library call, so reading the stream does not block
            // other hash calls.
            lock (_signatureLock)
            {
                return _vCertObjectReference.StreamHashMem(_hashContext, temporaryDataBuffer, true);
            }
        }
    }
}
