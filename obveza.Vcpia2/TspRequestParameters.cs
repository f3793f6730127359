/*
 * Collects time-stamp request options on the managed side. _Fill then copies them into the interop
 * request structure, and _Free takes no action because _Fill allocates nothing.
 */
using obveza.Vcpia2.Interop;
using System;

namespace obveza.Vcpia2
{
    public class TspRequestParameters
    {
        [Flags]
        public enum TspRequestFlags
        {
            NoFlag = 0x0,
            AddNonce = 0x02,
            CertRequest = 0x04
        }

        private TspRequestFlags _flags;
        public TspRequestParameters()
        {
            _flags = TspRequestFlags.NoFlag;
            _index = 0;
        }

        public TspRequestFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        private uint _index;
        public uint Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Always returns true. mycert is cleared and flag is reset before bits are OR-ed in, so no
        /// earlier contents of param survive.
        /// </summary>
        internal bool _Fill(ref VcertInterop.tsp_request_param_t param)
        {
            param.mycert = IntPtr.Zero;
            param.flag = 0;
            // Each known flag maps to the same bit value, so Flags = AddNonce | CertRequest (0x06)
            // gives param.flag = 0x06. Any other bits set on the enum are dropped.
            if ((_flags & TspRequestFlags.AddNonce) != 0) param.flag |= 0x02u;
            if ((_flags & TspRequestFlags.CertRequest) != 0) param.flag |= 0x04u;
            param.index = _index;
            return true;
        }
        internal static void _Free(ref VcertInterop.tsp_request_param_t param)
        {

        }
    }
}
