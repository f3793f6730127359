using System;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    /// <summary>
    /// Search criteria for VcertObject.FindCertificates: the search flags and a certificate
    /// template whose filled fields must match.
    /// </summary>
    public class FindParameters
    {
        [Flags]
        public enum FindFlags : uint
        {
            NoFlag = 0,
            /// <summary>
            /// Certificates that have a private key in the store and are currently valid.
            /// </summary>
            FIND_ALL_VALID_PRIVATE = VcertInterop.FLAG_FIND_CERTWITHPRIVATE
        }

        public FindParameters()
        {
            Flags = FindFlags.NoFlag;
            Template = new Certificate();
        }

        public FindFlags Flags { get; set; }

        public Certificate Template { get; set; }

        /// <summary>
        /// The template's native arrays must be released with _Free.
        /// </summary>
        internal void _Fill(ref VcertInterop.find_param_t param)
        {
            if (Template == null)
                throw new ArgumentNullException("Template");

            param.flag = (uint)Flags;
            param.mycert = IntPtr.Zero;
            param.info = 0x7FFFF;
            Template._Fill(ref param.certTemplate);
        }

        internal static void _Free(ref VcertInterop.find_param_t param)
        {
            Certificate._Free(ref param.certTemplate);
        }
    }
}
