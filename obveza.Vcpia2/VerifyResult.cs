/*
 * Turns native per-signature verification status records into managed results. VerifyResult maps a
 * native status code to the SignatureVerifyResult enum. It also keeps the raw code, its text, the
 * signing time and the signer certificate. VerifyResultCollection builds one VerifyResult per
 * record, either by walking a native array held in a verify_result_t or from an alt_sign_status_t
 * array. Results expose only getters once built.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;
using System.Collections;

namespace obveza.Vcpia2
{
    public class VerifyResult
    {
        /// <summary>
        /// Status values come only from _MapErrorToResult, so any native code it does not list
        /// appears as GenericError while RawStatus keeps the exact code.
        /// </summary>
        public enum SignatureVerifyResult
        {
            GenericError = -529530879,
            VerifyError = -529530855,
            VerifyCertificateError = -529530828,
            CertificateMissing = -529530827,
            CertificateExpired = -529530826,
            CertificateDamaged = -529530825,
            CertificateRevoked = -529530823,
            CertificateUntrusted = -529530822,
            CrlMissing = -529530821,
            CrlExpired = -529530820,
            CrlDamaged = -529530819,
            BuildChainError = -529530817,
            InvalidUsage = -529530815,
            InvalidSignature = -529530814,
            PublicKeyNotFound = -529530813,
            CertificateNotFound = -529530810,
            VerifyOk = 0
        }

        uint _raw_result;
        SignatureVerifyResult _result;
        string _description;
        DateTime _time;
        Certificate _certificate;

        /// <summary>
        /// Starts as GenericError; both record constructors chain here and then overwrite the
        /// status.
        /// </summary>
        internal VerifyResult()
        {
            _result = SignatureVerifyResult.GenericError;
        }
        /// <summary>
        /// Each listed native constant maps to one enum member, and every other code falls to
        /// GenericError.
        /// </summary>
        internal static SignatureVerifyResult _MapErrorToResult(uint err)
        {
            switch (err)
            {
                case VcertInterop.VERIFY_OK:
                    return SignatureVerifyResult.VerifyOk;
                case VcertInterop.VERIFY_ERROR:
                    return SignatureVerifyResult.VerifyError;
                case VcertInterop.VERIFY_CERTIFICATE_ERROR:
                    return SignatureVerifyResult.VerifyCertificateError;
                case VcertInterop.VERIFY_CERTIFICATE_MISSING:
                    return SignatureVerifyResult.CertificateMissing;
                case VcertInterop.VERIFY_CERTIFICATE_EXPIRED:
                    return SignatureVerifyResult.CertificateExpired;
                case VcertInterop.VERIFY_CERTIFICATE_DAMAGED:
                    return SignatureVerifyResult.CertificateDamaged;
                case VcertInterop.VERIFY_CERTIFICATE_REVOKED:
                    return SignatureVerifyResult.CertificateRevoked;
                case VcertInterop.VERIFY_CERTIFICATE_UNTRUSTED:
                    return SignatureVerifyResult.CertificateUntrusted;
                case VcertInterop.VERIFY_CRL_MISSING:
                    return SignatureVerifyResult.CrlMissing;
                case VcertInterop.VERIFY_CRL_EXPIRED:
                    return SignatureVerifyResult.CrlExpired;
                case VcertInterop.VERIFY_CRL_DAMAGED:
                    return SignatureVerifyResult.CrlDamaged;
                case VcertInterop.VERIFY_BUILD_CHAIN_ERROR:
                    return SignatureVerifyResult.BuildChainError;
                case VcertInterop.VERIFY_INVALID_USAGE:
                    return SignatureVerifyResult.InvalidUsage;
                case VcertInterop.VERIFY_INVALID_SIGNATURE:
                    return SignatureVerifyResult.InvalidSignature;
                case VcertInterop.VERIFY_PUBLIC_KEY_NOT_FOUND:
                    return SignatureVerifyResult.PublicKeyNotFound;
                case VcertInterop.VERIFY_CERTIFICATE_NOT_FOUND:
                    return SignatureVerifyResult.CertificateNotFound;
                default:
                    break;
            }
            return SignatureVerifyResult.GenericError;
        }
        internal VerifyResult(VcertInterop.sign_status_t st)
            : this()
        {
            _raw_result = st.status;
            _result = _MapErrorToResult(st.status);
            _description = VcertInterop.GetErrorText(st.status);
            // A time of 0 means no time was reported and becomes DateTime.MinValue instead of
            // being converted.
            _time = (st.time==0) ?DateTime.MinValue:VcertInterop.Time_T2DateTime(st.time);
            // When the record carries a signer certificate pointer, it is marshaled into
            // certificate_t2 and wrapped. Otherwise an empty Certificate is stored, so ToString
            // still has an object to format.
            if (st.cert != IntPtr.Zero)
            {
                VcertInterop.certificate_t2 c = (VcertInterop.certificate_t2)Marshal.PtrToStructure(st.cert, typeof(VcertInterop.certificate_t2));
                _certificate = new Certificate(new VcertInterop.certificate_t(c, false));
            }
            else
            {
                _certificate = new Certificate();
            }
        }
        internal VerifyResult(VcertInterop.alt_sign_status_t st)
            : this()
        {
            _raw_result = st.status;
            _result = _MapErrorToResult(st.status);
            _description = VcertInterop.GetErrorText(st.status);
            _time = (st.time == 0) ? DateTime.MinValue : VcertInterop.Time_T2DateTime(st.time);
            // Here the certificate field goes straight to Certificate, with no null-pointer
            // branch.
            _certificate = new Certificate(st.cert);
        }
        public DateTime Time
        {
            get { return _time; }
        }
        public uint RawStatus
        {
            get { return _raw_result; }
        }
        public SignatureVerifyResult Status
        {
            get { return _result; }
        }
        public string Description
        {
            get { return _description; }
        }
        public Certificate SignerCertificate
        {
            get { return _certificate; }
        }
        /// <summary>
        /// Produces three lines: status and description, then date, then signer. A missing time
        /// prints as DateTime.MinValue.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("{0}: {1}{2}", _result, _description, Environment.NewLine);
            s.AppendFormat("Date: {0}{1}", _time, Environment.NewLine);
            s.AppendFormat("Signer: {0}{1}", _certificate.ToString(), Environment.NewLine);
            return s.ToString();
        }
    }

    public class VerifyResultCollection : System.Collections.ReadOnlyCollectionBase, System.Collections.IEnumerable
    {
        internal VerifyResultCollection() { }

        /// <summary>
        /// Walks the native array at res.signs. Each element is copied into a managed
        /// sign_status_t, wrapped in a VerifyResult, and then its marshaled contents are destroyed
        /// before moving on. A non-positive signNum leaves the collection empty.
        /// </summary>
        internal VerifyResultCollection(ref VcertInterop.verify_result_t res)
            : this()
        {
            if (res.signNum <= 0)
                return;

            IntPtr pst = res.signs;
            for (int i = 0; i < res.signNum; i++)
            {
                VcertInterop.sign_status_t st = new VcertInterop.sign_status_t();
                Marshal.PtrToStructure(pst, st);
                InnerList.Add(new VerifyResult(st));
                // DestroyStructure runs only after the VerifyResult constructor has read the
                // element, and it releases the unmanaged memory the marshaler owns for that
                // element's fields.
                Marshal.DestroyStructure(pst, typeof(VcertInterop.sign_status_t));
                // Steps by the marshaled element size. With a size of 24 and signNum 3, the
                // elements are read at offsets 0, 24 and 48.
                pst = new IntPtr(pst.ToInt64() + Marshal.SizeOf(st));
            }
        }
        /// <summary>
        /// signum, not the array length, bounds the loop, so the array must hold at least signum
        /// entries or indexing throws IndexOutOfRangeException.
        /// </summary>
        internal VerifyResultCollection(int signum, ref VcertInterop.alt_sign_status_t[] res)
            : this()
        {
            if (signum <= 0)
                return;
            for (int i = 0; i < signum; i++)
                InnerList.Add(new VerifyResult(res[i]));
        }

        #region IEnumerable - override

        /// <summary>
        /// Returns the inner list's enumerator, so enumeration yields the VerifyResult objects in
        /// the order they were added.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return InnerList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// An index outside 0 to Count-1 makes the inner ArrayList throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public VerifyResult this[int index]
        {
            get { return (VerifyResult)InnerList[index]; }
        }

    }
}
