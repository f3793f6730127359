/*
 * An exception type for signing failures. It is built from a plain message, a library
 * VcertException or a VerifyResult. The two library forms format their code as eight uppercase hex
 * digits, then " - ", then the text. For example, code 0x1F with text "bad" gives "0000001F -
 * bad". Only the VcertException form keeps the original exception as its inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace obveza.Sign
{
    [Serializable]
    public sealed class SignatureProxyException : Exception
    {
        internal SignatureProxyException(string message) : base(message)
        {
        }

        private SignatureProxyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        internal SignatureProxyException(Vcpia2.VcertException apiException)
            : base(FormatSignatureErrorMessage(apiException.Error, apiException.Message), apiException)
        {
        }

        internal SignatureProxyException(Vcpia2.VerifyResult apiResult)
            : base(FormatSignatureErrorMessage(apiResult.RawStatus, apiResult.Description))
        {
        }

        private static string FormatSignatureErrorMessage(uint errorCode, string errorText)
        {
            return $"{errorCode:X8} - {errorText}";
        }
    }
}
