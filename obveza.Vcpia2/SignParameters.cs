/*
 * Collects signing options as four booleans and packs them into the flag word of a native
 * sign_param_t. New instances request PKCS#7 only, and _Fill clears the certificate pointer, then
 * ORs in one bit per enabled option.
 */
using System;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    /// <summary>
    /// Parameters for signing
    /// </summary>
    public class SignParameters
    {
        private bool _pkcs7;
        private bool _detached;
        private bool _sendCert;
        private bool _sendChain;

        /// <summary>
        /// Parameters for signing
        /// </summary>
        public SignParameters()
        {
            _pkcs7 = true;
            _detached = false;
            _sendCert = false;
            _sendChain = false;
        }

        /// <summary>
        /// Use PKCS to sign
        /// </summary>
        public bool Pkcs7
        {
            get { return _pkcs7; }
            set { _pkcs7 = value; }
        }

        /// <summary>
        /// Send own certificate
        /// </summary>
        public bool SendCertificate
        {
            get { return _sendCert; }
            set { _sendCert = value; }
        }

        /// <summary>
        /// Send own certificate chain
        /// </summary>
        public bool SendChain
        {
            get { return _sendChain; }
            set { _sendChain = value; }
        }

        public bool Detached
        {
            get { return _detached; }
            set { _detached = value; }
        }

        internal bool _Fill (ref VcertInterop.sign_param_t param)
        {
            // mycert is reset to IntPtr.Zero on every call, so any pointer set there before is
            // discarded.
            param.mycert = IntPtr.Zero;
            // Bits used are 0x01 for Pkcs7, 0x02 for Detached, 0x08 for SendCertificate and 0x10
            // for SendChain; 0x04 is never set here. Defaults give 0x01, and Detached plus
            // SendChain give 0x01|0x02|0x10 = 0x13.
            param.flag = 0x00;

            if (_pkcs7)
                param.flag |= 0x01;

            if (_detached)
                param.flag |= 0x02;

            if (_sendCert)
                param.flag |= 0x08;

            if (_sendChain)
                param.flag |= 0x10;

            return true;
        }

        internal static void _Free(ref VcertInterop.sign_param_t param)
        {
        }

    }
}
