/*
 * Keeps an ordered list of Policy objects and turns it into a contiguous native array for interop
 * calls. A collection built from a native policy_t array is marked read-only, and its Add,
 * AddRange, Insert and Remove methods then throw NotSupportedException. The internal parameterless
 * constructor gives an editable collection. Lookups by OID use ordinal string equality and return
 * the first match, while lookups by Policy use Policy.Equals. _Get allocates the native block and
 * _Free releases it, so each non-zero block from _Get should later pass through _Free with the
 * same count.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    // PolicyCollection
    public class PolicyCollection : CollectionBase, IEnumerable
    {
        /// <summary>
        /// PolicyCollection
        /// </summary>
        internal PolicyCollection()
        {
            _readOnly = false;
        }

        /// <summary>
        /// PolicyCollection
        /// </summary>
        internal PolicyCollection(VcertInterop.policy_t[] pols) : this()
        {
            // The flag is set after the chained constructor has cleared it, so policies read from
            // native data cannot be changed through this class's add, insert or remove methods.
            _readOnly = true;
            if (pols != null)
                for (int i = 0; i < pols.Length; i++)
                    InnerList.Add(new Policy(pols[i]));
        }

        /// <summary>
        /// Add policies to collection
        /// </summary>
        public int Add(Policy pol)
        {
            if (pol == null)
                throw new ArgumentNullException("policy");

            if (_readOnly)
                throw new NotSupportedException("Policies are read only");

            return InnerList.Add(pol);
        }

        /// <summary>
        /// Add policies to collection
        /// </summary>
        public int Add(string pol)
        {
            if (pol == null)
                throw new ArgumentNullException("policy");

            if (_readOnly)
                throw new NotSupportedException("Policies are read only");

            return InnerList.Add(new Policy(pol));
        }

        /// <summary>
        /// Add policies to collection
        /// </summary>
        public void AddRange(Policy[] pols)
        {
            if (pols == null)
                throw new ArgumentNullException("policy");

            if (_readOnly)
                throw new NotSupportedException("Policies are read only");

            for (int i = 0; i < pols.Length; i++)
                InnerList.Add(pols[i]);
        }

        /// <summary>
        /// Add policies to collection
        /// </summary>
        public void AddRange(PolicyCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            if (_readOnly)
                throw new NotSupportedException("Policies are read only");

            // The count is read once before the loop, so adding a collection to itself duplicates
            // its items a single time: two items become four, and the loop does not run forever.
            for (int i = 0, count = collection.InnerList.Count; i < count; i++)
                InnerList.Add(collection[i]);
        }

        public bool Contains(Policy pol)
        {
            return (IndexOf(pol) != -1);
        }

        public bool Contains(string oid)
        {
            return (IndexOf(oid) != -1);
        }

        public void CopyTo(Policy[] pols, int index)
        {
            if (pols == null)
                throw new ArgumentNullException("policies");

            InnerList.CopyTo(pols, index);
        }

        /// <summary>
        /// Finds policy with OID "oid" and organization name "name" and returns its index
        /// </summary>
        /// <param name="policy">Policy</param>

        public int IndexOf(Policy policy)
        {
            if (policy == null)
                throw new ArgumentNullException("policy");

            for (int ii = 0; ii < InnerList.Count; ii++)
            {
                // Matching goes through Policy.Equals, so a different instance with the same OID
                // and organization name is found.
                if (((Policy)InnerList[ii]).Equals(policy))
                    return (ii);
            }

            return -1;
        }

        /// <summary>
        /// Finds policy by OID and return its index
        /// </summary>
        public int IndexOf(string oid)
        {
            if (oid == null)
                throw new ArgumentNullException("oid");

            for (int ii = 0; ii < InnerList.Count; ii++)
            {
                if (((Policy)InnerList[ii]).Oid == oid)
                    return (ii);
            }

            return -1;
        }

        /// <summary>
        /// Insert new policy to the given index
        /// </summary>
        public void Insert(int index, Policy pol)
        {
            if (pol == null)
                throw new ArgumentNullException("policy");

            if (_readOnly)
                throw new NotSupportedException("Policys are read only");

            InnerList.Insert(index, pol);
        }

        /// <summary>
        /// Deletes policy
        /// </summary>
        /// <param name="pol">Policy</param>
        public void Remove(Policy pol)
        {
            if (pol == null)
                throw new ArgumentNullException("policy");

            if (_readOnly)
                throw new NotSupportedException("Policys are read only");

            // ArrayList.Remove also uses Equals, so this removes the first policy equal by OID and
            // organization name, which may be a different instance from pol; nothing happens when
            // none matches.
            InnerList.Remove(pol);
        }

        /// <summary>
        /// Deletes policy
        /// </summary>
        public void Remove(string oid)
        {
            if (oid == null)
                throw new ArgumentNullException("oid");

            if (_readOnly)
                throw new NotSupportedException("Policys are read only");

            int idx = IndexOf(oid);
            // Only the first policy with this OID is removed; any later duplicates stay.
            if (idx != -1)
                InnerList.RemoveAt(idx);
        }
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            return InnerList.GetEnumerator();
        }


        /// <summary>
        /// Returns policy with the given index
        /// </summary>
        public Policy this[int index]
        {
            get { return (Policy)this.InnerList[index]; }
        }

        /// <summary>
        /// Returns policy with the given oid
        /// </summary>
        public Policy this[string oid]
        {
            get
            {
                int idx = IndexOf(oid);
                // Returns null when no policy has the OID, but a null oid still throws from
                // IndexOf.
                return (idx == -1 ? null : (Policy)InnerList[idx]);
            }
        }

        internal IntPtr _Get()
        {
            // An empty collection yields IntPtr.Zero and allocates nothing.
            if (InnerList.Count < 1)
                return IntPtr.Zero;

            int polsize = Marshal.SizeOf(new VcertInterop.policy_t());
            // Records sit back to back: with three policies and a record size s, the block is 3s
            // bytes and the records start at 0, s and 2s.
            IntPtr block = Marshal.AllocHGlobal(InnerList.Count * polsize);

            Marshal.WriteByte(block, (byte)0);

            IntPtr dp = block;
            for (int ii = 0; ii < InnerList.Count; ii++)
            {
                VcertInterop.policy_t v = new VcertInterop.policy_t();
                ((Policy)InnerList[ii])._Fill(ref v);

                // fDeleteOld is false because the freshly allocated block holds no earlier
                // structures whose fields could be released.
                Marshal.StructureToPtr(v, dp, false);
                dp = new IntPtr(dp.ToInt64() + polsize);
            }

            return block;
        }

        internal static void _Free(int num, IntPtr p)
        {
            // A non-positive count or a null pointer does nothing, which matches the IntPtr.Zero
            // that _Get returns for an empty list.
            if (num <= 0 || p == IntPtr.Zero)
                return;

            int polsize = Marshal.SizeOf(typeof(VcertInterop.policy_t));
            IntPtr dp = p;

            for (int ii = 0; ii < num; ii++)
            {
                // DestroyStructure releases the unmanaged memory the marshaler created for each
                // record's string fields before the block itself is freed. num must not exceed the
                // number of records written, or the loop reads past the block.
                Marshal.DestroyStructure(dp, typeof(VcertInterop.policy_t));
                dp = new IntPtr(dp.ToInt64() + polsize);
            }

            Marshal.FreeHGlobal(p);
        }

        private bool _readOnly = false;                   // collection is read only
    }
}
