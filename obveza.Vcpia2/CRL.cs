/*
 * Turns a native revocation list read by the library into managed properties, and lays out managed
 * byte arrays as a native array of mem_blk_t for calls into it. CRL copies the list's scalar
 * fields and walks its revoked-entry array by structure size. memblockCollection's _Fill builds
 * one HGlobal block that _Free later reads back and releases, so the two must be called in that
 * order on an unchanged collection.
 */
using System;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    /// <summary>
    /// A certificate revocation list as VcertObject.ParseCrl reads it.
    /// </summary>
    public class CRL
    {
        internal CRL(VcertInterop.crl_t crl)
        {
            Issuer = crl.issuer;
            LastUpdate = VcertInterop.Time_T2DateTime(crl.lastUpdate);
            NextUpdate = VcertInterop.Time_T2DateTime(crl.nextUpdate);
            Number = crl.number;

            // Entries lie back to back from crl.revcerts, and entry i is read at offset i times
            // the structure size: with a 24-byte revcert_t, entry 2 is at revcerts + 48. A count
            // of zero reads nothing.
            var revs = new VcertInterop.revcert_t[crl.revcert_num];
            int size = Marshal.SizeOf(typeof(VcertInterop.revcert_t));
            for (int i = 0; i < revs.Length; i++)
                revs[i] = (VcertInterop.revcert_t)Marshal.PtrToStructure(new IntPtr(crl.revcerts.ToInt64() + i * size), typeof(VcertInterop.revcert_t));
            RevokedCertificates = new RevCertCollection(revs);
        }

        public string Issuer { get; private set; }
        public DateTime LastUpdate { get; private set; }
        public DateTime NextUpdate { get; private set; }
        public uint Number { get; private set; }
        public RevCertCollection RevokedCertificates { get; private set; }
    }

    /// <summary>
    /// Encoded objects (certificates or CRLs) passed to the library as an array of mem_blk_t.
    /// </summary>
    public class memblockCollection : System.Collections.CollectionBase
    {
        public int Add(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            return InnerList.Add(data);
        }

        internal uint Cnt
        {
            get { return (uint)InnerList.Count; }
        }

        internal void _Fill(ref IntPtr p)
        {
            int size = Marshal.SizeOf(typeof(VcertInterop.mem_blk_t));
            // One block holds every slot, and MarshalToMemBlk sets each slot's data pointer.
            p = Marshal.AllocHGlobal(InnerList.Count * size);
            for (int i = 0; i < InnerList.Count; i++)
            {
                byte[] data = (byte[])InnerList[i];
                VcertInterop.mem_blk_t blk = new VcertInterop.mem_blk_t();
                VcertObject.MarshalToMemBlk(ref data, ref blk);
                Marshal.StructureToPtr(blk, new IntPtr(p.ToInt64() + i * size), false);
            }
        }

        internal void _Free(ref IntPtr p)
        {
            if (p == IntPtr.Zero)
                return;

            int size = Marshal.SizeOf(typeof(VcertInterop.mem_blk_t));
            // This walks InnerList.Count, the same count _Fill wrote, so the collection must keep
            // its items between the two calls or the wrong slots are read and freed.
            for (int i = 0; i < InnerList.Count; i++)
            {
                var blk = (VcertInterop.mem_blk_t)Marshal.PtrToStructure(new IntPtr(p.ToInt64() + i * size), typeof(VcertInterop.mem_blk_t));
                if (blk.data != IntPtr.Zero)
                    Marshal.FreeHGlobal(blk.data);
            }
            Marshal.FreeHGlobal(p);
            // Zeroing the caller's pointer makes a second _Free return at the check above.
            p = IntPtr.Zero;
        }
    }
}
