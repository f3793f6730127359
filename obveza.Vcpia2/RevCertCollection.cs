/*
 * Keeps an ordered list of RevCert entries for revoked certificates and marshals it into a
 * contiguous native revcert_t array. A collection built from a native array is read-only, so its
 * Add, AddRange, Insert and Remove methods throw NotSupportedException, while the parameterless
 * internal constructor gives an editable one. Lookups by serial number use ordinal string equality
 * and take the first match. _Get builds the native block, and _Free, given the same count,
 * destroys each record and then frees the block.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    /// <summary>
    /// RevCertCollection
    /// </summary>
    public class RevCertCollection : CollectionBase, IEnumerable
    {
        /// <summary>
        /// RevCertCollection
        /// </summary>
        internal RevCertCollection()
        {
            _readOnly = false;
        }

        /// <summary>
        /// RevCertCollection
        /// </summary>
        internal RevCertCollection(VcertInterop.revcert_t[] revs) : this()
        {
            // The flag is set after the chained constructor has cleared it, so entries read from
            // native data cannot be changed through this class's add, insert or remove methods.
            _readOnly = true;
            if (revs != null)
                for (int i = 0; i < revs.Length; i++)
                    InnerList.Add(new RevCert(revs[i]));
        }
        
        public int Add(RevCert rev)
        {
            if (rev == null)
                throw new ArgumentNullException("rev");

            if (_readOnly)
                throw new NotSupportedException("RevCerts are read only");

            return InnerList.Add(rev);
        }
        
        public void AddRange(RevCert[] revs)
        {
            if (revs == null)
                throw new ArgumentNullException("revs");

            if (_readOnly)
                throw new NotSupportedException("RevCerts are read only");

            for (int i = 0; i < revs.Length; i++)
                InnerList.Add(revs[i]);
        }
        
        public void AddRange(RevCertCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            if (_readOnly)
                throw new NotSupportedException("RevCerts are read only");

            // The count is read once before the loop, so adding a collection to itself duplicates
            // its entries once rather than looping forever.
            for (int i = 0, count = collection.InnerList.Count; i < count; i++)
                InnerList.Add(collection[i]);
        }

        public bool Contains(RevCert rev)
        {
            return (IndexOf(rev) != -1);
        }
        
        public bool Contains(string serial)
        {
            return (IndexOf(serial) != -1);
        }
        
        public void CopyTo(RevCert[] revs, int index)
        {
            if (revs == null)
                throw new ArgumentNullException("revs");

            InnerList.CopyTo(revs, index);
        }

        public int IndexOf(RevCert revcert)
        {
            if (revcert == null)
                throw new ArgumentNullException("revcert");

            for (int ii = 0; ii < InnerList.Count; ii++)
            {
                // RevCert does not override Equals, so this finds only the same instance, unlike
                // the lookup by serial number.
                if (((RevCert)InnerList[ii]).Equals(revcert))
                    return(ii);
            }

            return - 1;
        }

        public int IndexOf(string serial)
        {
            if (serial == null)
                throw new ArgumentNullException("serial");

            for (int ii = 0; ii < InnerList.Count; ii++)
            {
                if (((RevCert)InnerList[ii]).SerialNumber == serial)
                    return(ii);
            }

            return - 1;
        }
        
        public void Insert(int index, RevCert rev)
        {
            if (rev == null)
                throw new ArgumentNullException("rev");

            if (_readOnly)
                throw new NotSupportedException("RevCerts are read only");

            InnerList.Insert(index, rev);
        }

        public void Remove(RevCert rev)
        {
            if (rev == null)
                throw new ArgumentNullException("rev");

            if (_readOnly)
                throw new NotSupportedException("RevCerts are read only");

            // Removal is by reference because RevCert keeps the default Equals; nothing happens if
            // the instance is absent.
            InnerList.Remove(rev);
        }

        public void Remove(string serial)
        {
            if (serial == null)
                throw new ArgumentNullException("serial");

            if (_readOnly)
                throw new NotSupportedException("RevCerts are read only");

            int idx = IndexOf(serial);
            // Only the first entry with this serial number is removed.
            if (idx != -1)
                InnerList.RemoveAt(idx);
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return InnerList.GetEnumerator();
        }

        /// <summary>
        /// Returns revcert with the given index
        /// </summary>
        public RevCert this[int index]
        {
            get { return (RevCert)this.InnerList[index]; }
        }

        /// <summary>
        /// Returns revcret with the given serial number
        /// </summary>
        public RevCert this[string serial]
        {
            get
            {
                int idx = IndexOf(serial);
                // Returns null when no entry has the serial number; a null serial still throws
                // from IndexOf.
                return (idx == -1 ? null : (RevCert)InnerList[idx]);
            }
        }

        internal IntPtr _Get ()
        {
            // An empty collection yields IntPtr.Zero and allocates nothing.
            if (InnerList.Count < 1)
                return IntPtr.Zero;

            int revsize = Marshal.SizeOf(new VcertInterop.revcert_t());
            // With two entries and a record size r the block is 2r bytes and records start at 0
            // and r; each _Fill converts RevTime to the native time value through DateTime2Time_T.
            IntPtr block = Marshal.AllocHGlobal(InnerList.Count * revsize);

            Marshal.WriteByte(block, (byte)0);

            IntPtr dp = block;
            for (int ii = 0; ii < InnerList.Count; ii++)
            {
                VcertInterop.revcert_t v = new VcertInterop.revcert_t();
                ((RevCert)InnerList[ii])._Fill(ref v);

                Marshal.StructureToPtr(v, dp, false);
                dp = new IntPtr(dp.ToInt64() + revsize);
            }

            return block;
        }

        internal static void _Free (uint num, IntPtr p)
        {
            // num is unsigned, so the first test trips only on zero; with a null pointer nothing
            // is freed.
            if (num <= 0 || p == IntPtr.Zero)
                return;

            int revsize = Marshal.SizeOf(typeof(VcertInterop.revcert_t));
            IntPtr dp = p;

            for (int ii = 0; ii < num; ii++)
            {
                // DestroyStructure releases what the marshaler allocated for each record's string
                // fields before FreeHGlobal returns the block.
                Marshal.DestroyStructure (dp, typeof(VcertInterop.revcert_t));
                dp = new IntPtr(dp.ToInt64() + revsize);
            }

            Marshal.FreeHGlobal (p);
        }

        private bool _readOnly = false;                   // collection is read only
    }
}
