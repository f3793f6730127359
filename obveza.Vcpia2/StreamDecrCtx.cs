using System;


namespace obveza.Vcpia2
{
    /// <summary>
    /// Holds the state of a streaming decryption. Only PKCS#7 mode is accepted.
    /// </summary>
    public class StreamDecrCtx
    {
        public StreamDecrCtx(DecryptParameters decrpar)
        {
            if (decrpar == null)
                throw new ArgumentNullException("decrpar");

            if (!decrpar.Pkcs7)
                throw new ArgumentException("StreamDecrCtx: Pkcs7 property must be set");

            ctx = IntPtr.Zero;
            dp = decrpar;
        }

        public IntPtr ctx;      /* opaque structure to maintain modification context */
        public DecryptParameters dp; /* context data for encryption */
        /// <summary>
        /// Holds the last 16 bytes of ciphertext carried between calls for hashing.
        /// </summary>
        public byte[] last_block;    /* the last block (16 bytes) of ciphertext needs to hash */
    }
}
