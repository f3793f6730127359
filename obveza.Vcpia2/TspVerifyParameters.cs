/*
 * Collects time-stamp verification options and copies them into the interop verify structure
 * through _Fill. The matching _Free has nothing to release.
 */
using obveza.Vcpia2.Interop;
using System;

namespace obveza.Vcpia2
{
    public class TspVerifyParameters
    {
        [Flags]
        public enum TspVerifyFlags
        {
            NoFlag = 0x0,
            NoAttachedCert = 0x02
        }

        private TspVerifyFlags _flags;
        public TspVerifyParameters()
        {
            _flags = TspVerifyFlags.NoFlag;
            _index = 0;
            // _info has no setter, so every structure this object fills carries 0x7FFFF in info.
            _info = 0x7FFFFu;
        }

        public TspVerifyFlags Flags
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

        private uint _info;

        internal bool _Fill(ref VcertInterop.tsp_verify_param_t param)
        {
            param.mycert = IntPtr.Zero;
            param.flag = 0;
            // Only NoAttachedCert is passed on, as bit 0x02. Index and info are copied unchanged,
            // and the method always returns true.
            if ((_flags & TspVerifyFlags.NoAttachedCert) != 0) param.flag |= 0x02u;
            param.index = _index;
            param.info = _info;
            return true;
        }
        internal static void _Free(ref VcertInterop.tsp_verify_param_t param)
        {

        }
    }
}
