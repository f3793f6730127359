using System;


namespace obveza.Vcpia2
{
    /// <summary>
    /// Context for harsh calulation
    /// </summary>
    public class StreamHashCtx
    {
        /// <summary>
        /// Context for harsh calulation
        /// </summary>
        /// <param name="hashalg">Hash algorithm</param>
        public StreamHashCtx(string hashalg)
        {
            // The message text is passed as the parameter name of the exception.
            if (hashalg == null)
                throw new ArgumentNullException("StreamHashCtx: Hash algorithm is not specified");

            algorithm = hashalg;
        }

        public IntPtr ctx;      /* opaque structure to maintain modification context */
        public string algorithm; /* name of hash algorithm to calculate hash of data */
    }
}
