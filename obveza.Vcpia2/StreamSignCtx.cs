/*
 * Holds the state for one streamed, detached PKCS#7 signing operation: the signing parameters, the
 * caller's input bytes and a pointer-sized handle that starts out empty.
 */
using System;

namespace obveza.Vcpia2
{
    public class StreamSignCtx
    {
        public IntPtr ctx;

        public SignParameters sp;

        public byte[] si;

        public StreamSignCtx(SignParameters signpar, byte[] SignIn)
        {
            if (signpar == null) throw new ArgumentNullException("signpar");
            if (!signpar.Detached) throw new ArgumentException("StreamSignCtx: Attached signatures not supported");
            if (!signpar.Pkcs7) throw new ArgumentException("StreamSignCtx: Pkcs7 property must be set");
            // Zero marks that no handle has been assigned yet.
            ctx = IntPtr.Zero;
            sp = signpar;
            si = SignIn;
        }
    }
}
