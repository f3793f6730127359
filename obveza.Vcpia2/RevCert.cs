using System;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    /// <summary>
    /// Свойства отозванного сертификата
    /// </summary>
    public class RevCert
    {
        /// <summary>
        /// A revoked certificate entry, marshaled to and from revcert_t.
        /// </summary>
        private string _serialNumber;   /* serial number of canceled or suspended certificate */
        private DateTime _revTime;  /* time of cancelation or suspention */
        private int _reason;    /* code of revocated certificate */

        #region Methods

        /// <summary>
        /// Copy data from one revcert object to another
        /// </summary>
        public RevCert(RevCert revcert)
        {
            if (revcert == null)
                throw new ArgumentNullException("revcert");

            _serialNumber = revcert._serialNumber;
            _revTime = revcert._revTime;
            _reason = revcert._reason;
        }

        /// <summary>
        /// Создает объект из revcert
        /// </summary>
        internal RevCert(VcertInterop.revcert_t rev)
        {
            // Only reached from native data; revtime is converted from time_t to a DateTime.
            _Set(rev);
        }

        internal void _Set(VcertInterop.revcert_t rev)
        {
            _serialNumber = rev.serialNumber;
            _revTime = VcertInterop.Time_T2DateTime(rev.revtime);
            _reason = rev.reason;
        }

        /// <summary>
        /// Converts the DateTime back to time_t; the serial string is marshaled when the struct is
        /// written out.
        /// </summary>
        internal void _Fill(ref VcertInterop.revcert_t rev)
        {
            rev.serialNumber = _serialNumber;
            rev.revtime = VcertInterop.DateTime2Time_T(_revTime);
            rev.reason = _reason;
        }

        #endregion

        /// <summary>
        /// Returns the serial number of the revoked certificate.
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        /// <summary>
        /// Returns the cancellation date
        /// </summary>
        public DateTime RevTime => _revTime;

        /// <summary>
        /// Returns the code of the reason for revocation.
        /// </summary>
        public virtual int Reason => _reason;

    }
}
