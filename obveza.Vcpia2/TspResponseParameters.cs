/*
 * Collects time-stamp response options and copies them into the interop response structure through
 * _Fill. The matching _Free has nothing to release.
 */
using obveza.Vcpia2.Interop;
using System;

namespace obveza.Vcpia2
{
    public class TspResponseParameters
    {
        [Flags]
        public enum TspResponseFlags
        {
            NoFlag = 0x0,
            AddTsaName = 0x02
        }

        private TspResponseFlags _flags;
        public TspResponseParameters()
        {
            _flags = TspResponseFlags.NoFlag;
        }

        public TspResponseFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        internal bool _Fill(ref VcertInterop.tsp_response_param_t param)
        {
            // Clearing mycert and flag first means a reused structure never keeps stale values.
            param.mycert = IntPtr.Zero;
            param.flag = 0;
            // Only AddTsaName is passed on, as bit 0x02; other enum bits are ignored.
            if ((_flags & TspResponseFlags.AddTsaName) != 0) param.flag |= 0x02u;
            return true;
        }
        internal static void _Free(ref VcertInterop.tsp_response_param_t param)
        {

        }
    }
}
