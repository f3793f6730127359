/*
 * Turns a failure status from the Vcert API into an exception that carries both the numeric code
 * and readable text. Callers such as the TLS session methods pass any nonzero return code to the
 * uint constructor, which looks up the text through VcertInterop.GetErrorText. Message and Error
 * then expose the stored text and code. VCertErrorCode names known codes so handlers can compare
 * Error against them, but any uint is accepted and kept, listed or not.
 */
using obveza.Vcpia2.Interop;
using System;

namespace obveza.Vcpia2
{
    /// <summary>
    /// Represents an error that occurs during Vcert operations, encapsulating an error code and a descriptive message.
    /// </summary>
    /// <remarks>Use this exception to handle errors returned by Vcert APIs, allowing for detailed error
    /// reporting and programmatic handling of specific error conditions. The exception provides both numeric error
    /// codes and human-readable messages, which are useful for troubleshooting, logging, and user notifications.</remarks>
    public class VcertException : ApplicationException
    {
        /// <summary>
        /// Error codes, returned by Vcert API in the event of failure.
        /// </summary>
        public enum VCertErrorCode : uint
        {
            /// <summary>
            /// The enum is based on uint because these values exceed int.MaxValue. Compare with a
            /// cast, as in Error == (uint)VCertErrorCode.VCERT_E_CERT_REVOKED.
            /// </summary>
            VCERT_E_SESSION_BLOCKED = 0xa02000aa,
            VCERT_E_INVALID_CREDENTIALS = 0xe02000a8,
            VCERT_E_ACCESS_DENIED = 0xe02000a9,
            VCERT_E_CLIENT_INFO = 0xe02000ab,
            VCERT_E_UNSECURE_CREDENTIALS = 0xe02000ac,
            /// <summary>
            /// The parameterless constructor falls back to this code when it has no status to
            /// report.
            /// </summary>
            VCERT_E_GENERIC = 0xe0700001,
            VCERT_E_INVALID_PARAMETER = 0xe0700002,
            VCERT_E_INVALID_CONTEXT = 0xe0700003,
            VCERT_E_OPERATION_NOT_SUPPORTED = 0xe0700004,
            VCERT_E_INVALID_FLAG = 0xe0700005,
            VCERT_E_NO_MEMORY = 0xe0700006,
            VCERT_E_DIGEST = 0xe0700007,
            VCERT_E_CERT_USAGE = 0xe0700008,
            VCERT_E_CERT_FIND_PRIVATE_KEY = 0xe0700009,
            VCERT_E_CMS_ADD_SIGNATURE = 0xe070000c,
            VCERT_E_CMS_ASN1_ENCODE = 0xe0700010,
            VCERT_E_SIGN_HASH = 0xe0700012,
            VCERT_E_VERIFY_POLICY = 0xe0700013,
            VCERT_E_VERIFY_EXTKEYUSAGE = 0xe0700014,
            VCERT_E_VERIFY = 0xe0700019,
            VCERT_E_CMS_INVALID_TYPE = 0xe0700022,
            VCERT_E_CMS_NO_RECIPIENTS = 0xe0700024,
            VCERT_E_CMS_NOT_RECIPIENT = 0xe0700026,
            VCERT_E_CMS_KEY_DECRYPT = 0xe0700027,
            VCERT_E_DATA_DECRYPT = 0xe0700028,
            VCERT_E_RANDOM = 0xe0700029,
            VCERT_E_OPEN_PSESTORE = 0xe070002d,
            VCERT_E_OPEN_LOCALSTORE = 0xe070002e,
            VCERT_E_VERIFY_STORE_USAGE = 0xe070002f,
            VCERT_E_VERIFY_STORE = 0xe0700030,
            VCERT_E_VERIFY_CERT = 0xe0700034,
            VCERT_E_CERT_MISSING = 0xe0700035,
            VCERT_E_CERT_EXPIRED = 0xe0700036,
            VCERT_E_CERT_DAMAGED = 0xe0700037,
            VCERT_E_CERT_BROKEN_CONSTRAINT = 0xe0700038,
            VCERT_E_CERT_REVOKED = 0xe0700039,
            VCERT_E_CERT_UNTRUSTED = 0xe070003A,
            VCERT_E_CRL_MISSING = 0xe070003B,
            VCERT_E_CRL_EXPIRED = 0xe070003C,
            VCERT_E_CRL_DAMAGED = 0xe070003D,
            VCERT_E_CERT_BROKEN_HIERARCHY = 0xe070003E,
            VCERT_E_CHAIN_ERROR = 0xe070003F,
            VCERT_E_INVALID_USAGE = 0xe0700041,
            VCERT_E_INVALID_SIGNATURE = 0xe0700042,
            VCERT_E_PUBKEY_NOT_FOUND = 0xe0700043,
            VCERT_E_UPDATECRL = 0xe0700045,
            VCERT_E_CERT_NOT_FOUND = 0xe0700046,
            VCERT_E_CERT_NOT_YET_VALID = 0xe0700047,
            VCERT_E_KEY_EXPIRED = 0xe070004C,
            VCERT_E_KEY_NOT_YET_VALID = 0xe070004D,
            VCERT_E_CRL_NOT_YET_VALID = 0xe070004E,
            VCERT_E_INIT_CSP = 0xe070004f,
            VCERT_E_FIND_SESSION = 0xe0700081,
            VCERT_E_CMS_NOT_ENCRYPTED = 0xe0700083,
            VCERT_E_ADD_OBJECT = 0xe0700087,
            VCERT_E_OPEN_INFILE = 0xe070008b,
            VCERT_E_OPEN_OUTFILE = 0xe070008c,
            VCERT_E_READ_FILE = 0xe070008d,
            VCERT_E_WRITE_FILE = 0xe070008e,
            VCERT_E_FILE_LENGTH = 0xe070008f,
            VCERT_E_DELETE_OBJECT = 0xe0700091,
            VCERT_E_TOO_FEW_SIGNATURES = 0xe0700092,
            VCERT_E_GET_PUBKEY = 0xe0700094,
            VCERT_E_PKCS10_CREATE = 0xe0700098,
            VCERT_E_PKCS10_SIGN = 0xe070009a,
            VCERT_E_REVREQ_CREATE = 0xe070009b,
            VCERT_E_REVREQ_SIGN = 0xe070009c,
            VCERT_E_LOAD_PRIVATE_KEY = 0xe070009d,
            VCERT_E_ADD_SIGNER = 0xe070009e,
            VCERT_E_OPEN_IDP = 0xe07000A1,
            VCERT_E_READ_IDP = 0xe07000A2,
            VCERT_E_OPEN_CONFIG = 0xe071002A,
            VCERT_E_READ_CONFIG = 0xe071002B,
            VCERT_E_NO_DEFAULT_CONFIG = 0xe071002C,
            VCERT_E_TOO_MANY_CERTS_FOUND = 0xe0720089,
            /// <summary>
            /// The list is not contiguous, and Error may hold codes that are absent here, such as
            /// the 0xe0700184 status that TlsSessionCtx.Complete turns into a false result instead
            /// of an exception.
            /// </summary>
            VCERT_E_USER_CANCEL = 0xe072008A
        }
        /// Vcert error text
        private readonly string _errorText;
        /// Vcert error code
        private readonly uint _errorCode;

        /// <summary>
        /// Used when no status code is known: Error reports VCERT_E_GENERIC (0xe0700001) and
        /// Message reports the fixed text below.
        /// </summary>
        internal VcertException()
        {
            _errorCode = (uint)VCertErrorCode.VCERT_E_GENERIC;
            _errorText = "Unknown error";
        }
        
        /// <summary>
        /// The code is kept unchanged, so a call that returned 0xe0700036 yields Error equal to
        /// (uint)VCertErrorCode.VCERT_E_CERT_EXPIRED.
        /// </summary>
        internal VcertException(uint err)
        {
            _errorCode = err;
            // The text comes from the interop lookup for this same code, so Message and Error
            // describe one status.
            _errorText = VcertInterop.GetErrorText(err);
        }

        /// <summary>
        /// Only the text is set here. _errorCode keeps its default of 0, so Error returns 0 for
        /// exceptions built from a message.
        /// </summary>
        internal VcertException(string message)
        {
            _errorText = message;
        }

        /// <summary>
        /// Vcert error text
        /// </summary>
        public override string Message
        {
            // None of the constructors pass a message to the base class, so this override is what
            // makes Message show the Vcert text.
            get { return _errorText; }
        }

        /// <summary>
        /// Gets the Vcert error code.
        /// </summary>
        public uint Error
        {
            get 
            {
                // Returns the raw code, which is 0 when the message-only constructor was used.
                return _errorCode;
            }
        }
    }
}
