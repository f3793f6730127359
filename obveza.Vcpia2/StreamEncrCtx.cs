using System;


namespace obveza.Vcpia2
{
    // StreamEncrCtx
    public class StreamEncrCtx
    {
        /// <summary>
        /// StreamEncrCtx
        /// </summary>
        /// <param name="encrpar">encrpar</param>
        public StreamEncrCtx(EncryptParameters encrpar)
        {
            if (encrpar == null)
                throw new ArgumentNullException("encrpar");

            if (!encrpar.Pkcs7)
                throw new ArgumentException("StreamEncrCtx: Pkcs7 property must be set");

            // Receivers is dereferenced here, so a null Receivers throws NullReferenceException.
            if (encrpar.Receivers.Count <= 0)
                throw new ArgumentException("StreamEncrCtx: number of receivers cannot be 0");

            ctx = IntPtr.Zero;
            ep = encrpar;
        }

        public IntPtr ctx;      /* opaque structure to maintain modification context */
        public EncryptParameters ep; /* context data for encryption */
    }
}
