using System;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{

    /// <summary>
    /// Result of checking a signed message: its type and an array of per-signature details copied
    /// out of native memory.
    /// </summary>
    public class SignedInfoResult
    {
        /// <summary>
        /// Although this is marked Flags, only the three listed values are accepted; Detached
        /// (0x03) contains the Attached bit.
        /// </summary>
        [Flags]
        public enum SignedType : uint {
            TypeSimple = 0x00,        /* simple RSA signed message */
            TypePKCS7Attached = 0x01, /* CMS signed including content */
            TypePKCS7Detached = 0x03  /* CMS signed without content */
        }

        private uint _type_raw;           /* message type (simple RSA signed or CMS signed) */
        private SignedType _Type;
        private uint _signatures_num;     /* number of information about signatures */
        private SignInfo[] _sign_infos;  /* information about signatures */

        public uint RawType => _type_raw;

        /// <summary>
        /// Returns the type of signed message.
        /// </summary>
        public SignedType Type => _Type;

        /// <summary>
        /// Returns the total number of attached signatures.
        /// </summary>
        public uint SignaturesTotal => _signatures_num;

        /// <summary>
        /// Returns an array of objects that code the information about signatures.
        /// </summary>
        public SignInfo[] SigInfos => _sign_infos;

        internal SignedInfoResult()
        {
        }

        internal SignedInfoResult(ref VcertInterop.sign_info_result_t sir)
            : this()
        {
            _type_raw = sir.type;
            // Throws for any raw type other than 0, 1 or 3, so the whole result fails on an
            // unknown type.
            _Type = RawType2SignedType();
            _signatures_num = sir.signNum;

            if (_signatures_num != 0)
            {
                _sign_infos = new SignInfo[_signatures_num];

                // infos points to signNum sign_info_t structures laid out one after another.
                IntPtr offset = sir.infos;
                for (int i = 0; i < _signatures_num; i++)
                {
                    VcertInterop.sign_info_t si = new VcertInterop.sign_info_t();
                    Marshal.PtrToStructure(offset, si);
                    _sign_infos[i] = new SignInfo(ref si);
                    // Frees the strings inside each native element once it has been copied. After
                    // this, the native array must not be destroyed again.
                    Marshal.DestroyStructure(offset, typeof(VcertInterop.sign_info_t));

                    offset = new IntPtr(offset.ToInt64() + Marshal.SizeOf(si));
                }
            }
        }

        internal SignedType RawType2SignedType()
        {
            switch (_type_raw)
            {
            case 0x00:
                return SignedType.TypeSimple;

            case 0x01:
                return SignedType.TypePKCS7Attached;

            case 0x03:
                return SignedType.TypePKCS7Detached;

            default:
                throw new Exception ("Unknown type of signed data");
            }
        }
    }
}
