using System;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    /// <summary>
    /// Options of VcertObject.ImportMemory/ImportFile: the FLAG_IMPORT_ bits.
    /// </summary>
    public class ImportParameters
    {
        public int Flags { get; set; }

        internal bool _Fill(out VcertInterop.import_param_t param)
        {
            param.flag = Flags;
            param.mycert = IntPtr.Zero;
            return true;
        }

        internal static void _Free(ref VcertInterop.import_param_t param)
        {
        }
    }

    /// <summary>
    /// Options of VcertObject.ExportMemory/ExportFile: the FLAG_EXPORT_ bits.
    /// </summary>
    public class ExportParameters
    {
        public int Flags { get; set; }

        internal bool _Fill(out VcertInterop.export_param_t param)
        {
            param.flag = Flags;
            param.mycert = IntPtr.Zero;
            return true;
        }

        internal static void _Free(ref VcertInterop.export_param_t param)
        {
        }
    }

    /// <summary>
    /// Options of a streaming encryption (StreamEncrCtx).
    /// </summary>
    public class EncryptParameters
    {
        public EncryptParameters()
        {
            Receivers = new CertificateCollection();
        }

        public bool Pkcs7 { get; set; }
        public CertificateCollection Receivers { get; private set; }
    }

    /// <summary>
    /// Options of a streaming decryption (StreamDecrCtx).
    /// </summary>
    public class DecryptParameters
    {
        public bool Pkcs7 { get; set; }
    }
}
