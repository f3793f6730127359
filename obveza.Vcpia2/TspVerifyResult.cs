using obveza.Vcpia2.Interop;
using System;
using System.Linq;

namespace obveza.Vcpia2
{
    ///<summary>TSP verification results for a time-stamped data object.</summary>
    public class TspVerifyResult
    {
        /// <summary>
        /// TSA time retrieved from the TSP_Info portion of the TimeStampToken.
        /// </summary>
        private DateTime _time;

        /// <summary>
        /// Time-stamp token signer certificate.
        /// </summary>
        private Certificate _cert;

        /// <summary>
        /// Create an empty instance of <see cref="TspVerifyResult"/>.
        /// </summary>
        public TspVerifyResult()
        {
            // An empty result uses DateTime.MinValue and a null certificate as markers for no
            // data.
            _time = DateTime.MinValue;
            _cert = null;
        }

        /// <summary>
        /// The certificate structure is copied from the native pointer. The pointer must be
        /// non-null and point to a valid certificate_t.
        /// </summary>
        internal TspVerifyResult(VcertInterop.tsp_verify_result_t verify_result_t)
        {
            this._cert = new Certificate((VcertInterop.certificate_t)System.Runtime.InteropServices.Marshal.PtrToStructure(verify_result_t.cert, typeof(VcertInterop.certificate_t)));
            // The native time value is converted to DateTime through the interop helper.
            this._time = VcertInterop.Time_T2DateTime(verify_result_t.time);
        }

        /// <summary>
        /// Gets the timestamp authority (TSA) time included in the associated TimeStampToken.
        /// </summary>
        public DateTime time
        {
            get { return _time; }
        }

        /// <summary>
        /// Gets the time-stamp token signer certificate.
        /// </summary>
        public Certificate cert
        {
            get { return _cert; }
        }
    }
}
