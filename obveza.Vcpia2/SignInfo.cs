using System;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    /// <summary>
    /// Signing time and signer identity for one signature.
    /// </summary>
    public class SignInfo
    {
        private DateTime _time;     /* time of signing */
        private CertificateId _sender;  /* sender name */

        /// <summary>
        /// Returns a time when the message was signed.
        /// </summary>
        public DateTime Time => _time;

        /// <summary>
        /// Returns sender name.
        /// </summary>
        public CertificateId Sender => _sender;

        internal SignInfo()
        {
        }

        internal SignInfo (ref VcertInterop.sign_info_t si) : this()
        {
            // A time_t of 0 means no signing time was given and maps to DateTime.MinValue.
            _time = (si.time == 0 ? DateTime.MinValue : VcertInterop.Time_T2DateTime(si.time));
            _sender = new CertificateId(si.signer_certid);
        }
    }
}
