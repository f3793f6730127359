/*
 * Holds the state for one streamed, detached PKCS#7 verification: the verify parameters, the
 * caller's input bytes and a pointer-sized handle that starts out empty.
 */
using System;

namespace obveza.Vcpia2
{
    public class StreamVerifyCtx
    {
        public IntPtr ctx;

        public VerifyParameters vp;

        public byte[] si;

        public StreamVerifyCtx(VerifyParameters verifypar, byte[] SignIn)
        {
            if (verifypar == null) throw new ArgumentNullException("verifypar");
            if (!verifypar.Detached) throw new ArgumentException("StreamVerifyCtx: Attached signatures not supported");
            if (!verifypar.Pkcs7) throw new ArgumentException("StreamVerifyCtx: Pkcs7 property must be set");
            // Zero marks that no handle has been assigned yet.
            ctx = IntPtr.Zero;
            vp = verifypar;
            si = SignIn;
        }
    }
}
