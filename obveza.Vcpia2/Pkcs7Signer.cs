/*
 * Copies one native signer record into managed data: digest and encryption names, the signer's
 * issuer and serial, and two arrays of attribute strings. The internal constructor reads each
 * attribute list as a native array of pointers to ANSI strings, one pointer width per entry, so
 * the object keeps only managed copies and holds no native pointer.
 */
using System;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    // Pkcs7Signer
    public class Pkcs7Signer
    {
        private string _digest;
        private string _encryption;
        private string _issuer;
        private string _serial;
        private uint _authAttr_num;
        private string[] _authAttrs;

        private uint _unauthAttr_num;
        private string[] _unauthAttrs;

        public string Digest => _digest;
        public string Encryption => _encryption;
        public string Issuer => _issuer;
        public string Serial => _serial;

        public uint AuthAttr_num => _authAttr_num;
        public string[] AuthAttrs => _authAttrs;

        public uint UnauthAttr_num => _unauthAttr_num;
        public string[] UnauthAttrs => _unauthAttrs;

        internal Pkcs7Signer()
        {
        }

        internal Pkcs7Signer(ref VcertInterop.pkcs7_signer_t ps)
            : this()
        {
            _digest = ps.digest;
            _encryption = ps.encryption;
            _issuer = ps.signer.issuer;
            _serial = ps.signer.serialNumber;
            _authAttr_num = ps.authAttr_num;
            _unauthAttr_num = ps.unauthAttr_num;

            int sizeofptr = Marshal.SizeOf(typeof(IntPtr));

            // When a count is zero the matching array stays null rather than empty, so readers of
            // AuthAttrs and UnauthAttrs must check for null.
            if (_authAttr_num != 0)
            {
                _authAttrs = new string[_authAttr_num];

                IntPtr pauth = ps.authAttrs;
                for (int i = 0; i < _authAttr_num; i++)
                {
                    _authAttrs[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pauth));
                    // In a 64-bit process sizeofptr is 8, so with two attributes the string
                    // pointers are read at offsets 0 and 8 from ps.authAttrs.
                    pauth = new IntPtr(pauth.ToInt64() + sizeofptr);
                }
            }

            if (_unauthAttr_num != 0)
            {
                _unauthAttrs = new string[_unauthAttr_num];

                IntPtr punauth = ps.unauthAttrs;
                for (int i = 0; i < _unauthAttr_num; i++)
                {
                    _unauthAttrs[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(punauth));
                    punauth = new IntPtr(punauth.ToInt64() + sizeofptr);
                }
            }
        }
    }
}
