/*
 * Holds the options of the OCSP request, response and verify calls, and reads the native verify
 * result back into managed properties. Each parameter class copies its Flags into the native
 * struct and zeroes mycert. The verify options also set info to the same value that FindParameters
 * uses, while the request and response options pair _Fill with an empty _Free. OcspVerifyResult
 * converts the native times through Time_T2DateTime and builds the responder's Certificate only
 * when its pointer is set.
 */
using System;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    /// <summary>
    /// Options of an OCSP request; mycert is always zero, as in the TSP parameters.
    /// </summary>
    public class OcspRequestParameters
    {
        public uint Flags { get; set; }

        internal void _Fill(ref VcertInterop.ocsp_request_param_t param)
        {
            param.flag = Flags;
            param.mycert = IntPtr.Zero;
        }

        internal static void _Free(ref VcertInterop.ocsp_request_param_t param)
        {
        }
    }

    public class OcspResponseParameters
    {
        public uint Flags { get; set; }

        internal void _Fill(ref VcertInterop.ocsp_response_param_t param)
        {
            param.flag = Flags;
            param.mycert = IntPtr.Zero;
        }

        internal static void _Free(ref VcertInterop.ocsp_response_param_t param)
        {
        }
    }

    public class OcspVerifyParameters
    {
        public uint Flags { get; set; }

        internal void _Fill(ref VcertInterop.ocsp_verify_param_t param)
        {
            param.flag = Flags;
            param.mycert = IntPtr.Zero;
            param.info = 0x7FFFF;
        }
    }

    /// <summary>
    /// The status of one certificate in an OCSP response and the responder's certificate.
    /// </summary>
    public class OcspVerifyResult
    {
        internal OcspVerifyResult(VcertInterop.ocsp_verify_result_t res)
        {
            Status = res.status;
            Reason = res.reason;
            RevocationTime = VcertInterop.Time_T2DateTime(res.revtime);
            ThisUpdate = VcertInterop.Time_T2DateTime(res.thisupd);
            NextUpdate = VcertInterop.Time_T2DateTime(res.nextupd);
            // A zero cert pointer leaves Certificate null; otherwise the native certificate_t is
            // copied into a managed structure before Certificate is built from it.
            if (res.cert != IntPtr.Zero)
                Certificate = new Certificate((VcertInterop.certificate_t)Marshal.PtrToStructure(res.cert, typeof(VcertInterop.certificate_t)));
        }

        public uint Status { get; private set; }
        public uint Reason { get; private set; }
        public DateTime RevocationTime { get; private set; }
        public DateTime ThisUpdate { get; private set; }
        public DateTime NextUpdate { get; private set; }
        public Certificate Certificate { get; private set; }
    }
}
