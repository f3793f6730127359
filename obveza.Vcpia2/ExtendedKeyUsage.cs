using System;
using System.Collections;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    /// <summary>
    /// One extended key usage OID of a certificate.
    /// </summary>
    public class ExtendedKeyUsage
    {
        private string _oid;

        public ExtendedKeyUsage(string oid)
        {
            if (oid == null)
                throw new ArgumentNullException("oid");

            _oid = oid;
        }

        internal ExtendedKeyUsage(VcertInterop.extkeyusage_t eku)
        {
            _oid = eku.oid;
        }

        public string Oid
        {
            get { return _oid; }
        }

        internal void _Fill(ref VcertInterop.extkeyusage_t eku)
        {
            eku.oid = _oid;
        }
    }

    /// <summary>
    /// The extended key usages of a certificate or of a check, marshalled as an array of
    /// extkeyusage_t in the same way as PolicyCollection.
    /// </summary>
    public class ExtendedKeyUsageCollection : CollectionBase, IEnumerable
    {
        public int Add(ExtendedKeyUsage eku)
        {
            if (eku == null)
                throw new ArgumentNullException("eku");

            return InnerList.Add(eku);
        }

        public int Add(string oid)
        {
            return InnerList.Add(new ExtendedKeyUsage(oid));
        }

        public ExtendedKeyUsage this[int index]
        {
            get { return (ExtendedKeyUsage)InnerList[index]; }
        }

        /// <summary>
        /// One HGlobal block with the entries in list order, or IntPtr.Zero for an empty list.
        /// Release it with _Free and the same count.
        /// </summary>
        internal IntPtr _Get()
        {
            if (InnerList.Count < 1)
                return IntPtr.Zero;

            int size = Marshal.SizeOf(typeof(VcertInterop.extkeyusage_t));
            IntPtr block = Marshal.AllocHGlobal(InnerList.Count * size);
            IntPtr dp = block;
            for (int ii = 0; ii < InnerList.Count; ii++)
            {
                VcertInterop.extkeyusage_t v = new VcertInterop.extkeyusage_t();
                ((ExtendedKeyUsage)InnerList[ii])._Fill(ref v);
                Marshal.StructureToPtr(v, dp, false);
                dp = new IntPtr(dp.ToInt64() + size);
            }

            return block;
        }

        internal static void _Free(int num, IntPtr p)
        {
            if (num <= 0 || p == IntPtr.Zero)
                return;

            int size = Marshal.SizeOf(typeof(VcertInterop.extkeyusage_t));
            IntPtr dp = p;
            for (int ii = 0; ii < num; ii++)
            {
                Marshal.DestroyStructure(dp, typeof(VcertInterop.extkeyusage_t));
                dp = new IntPtr(dp.ToInt64() + size);
            }

            Marshal.FreeHGlobal(p);
        }
    }
}
