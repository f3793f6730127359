/*
 * Holds other names as OID and value pairs and lays them out as one native array of othername_t
 * for the library. _Get writes each entry's strings into its slot. _Free must then get the same
 * count and pointer, so that DestroyStructure can release what StructureToPtr allocated for those
 * strings before the block itself is freed.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    /// <summary>
    /// One other name (OID and value) of an alternative name extension.
    /// </summary>
    public class OtherName
    {
        public OtherName(string oid, string name)
        {
            Oid = oid;
            Name = name;
        }

        internal OtherName(VcertInterop.othername_t on) : this(on.oid, on.name)
        {
        }

        public string Oid { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Other names, marshalled as an array of othername_t in the same way as PolicyCollection.
    /// </summary>
    public class OtherNameCollection : CollectionBase, IEnumerable
    {
        public int Add(OtherName name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            return InnerList.Add(name);
        }

        public OtherName this[int index]
        {
            get { return (OtherName)InnerList[index]; }
        }

        internal IntPtr _Get()
        {
            // An empty list returns IntPtr.Zero and allocates nothing, and _Free returns early for
            // that pointer.
            if (InnerList.Count < 1)
                return IntPtr.Zero;

            int size = Marshal.SizeOf(typeof(VcertInterop.othername_t));
            IntPtr block = Marshal.AllocHGlobal(InnerList.Count * size);
            for (int i = 0; i < InnerList.Count; i++)
            {
                var on = (OtherName)InnerList[i];
                var v = new VcertInterop.othername_t { oid = on.Oid, name = on.Name };
                // Slot i sits at i times the structure size, so with a 16-byte othername_t the
                // third entry is written at block + 32.
                Marshal.StructureToPtr(v, new IntPtr(block.ToInt64() + i * size), false);
            }
            return block;
        }

        internal static void _Free(uint num, IntPtr p)
        {
            if (num == 0 || p == IntPtr.Zero)
                return;

            int size = Marshal.SizeOf(typeof(VcertInterop.othername_t));
            for (int i = 0; i < num; i++)
                Marshal.DestroyStructure(new IntPtr(p.ToInt64() + i * size), typeof(VcertInterop.othername_t));
            Marshal.FreeHGlobal(p);
        }
    }
}
