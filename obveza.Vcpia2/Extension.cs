using System;
using System.Collections;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    /// <summary>
    /// One certificate extension: OID, data type, criticality and raw data.
    /// </summary>
    public class Extension
    {
        internal Extension(VcertInterop.extension_t ext)
        {
            Oid = ext.oid;
            Type = ext.type;
            Critical = ext.critical != 0;
            Data = new byte[ext.len > 0 ? ext.len : 0];
            if (ext.len > 0 && ext.data != IntPtr.Zero)
                Marshal.Copy(ext.data, Data, 0, ext.len);
        }

        public string Oid { get; private set; }
        public int Type { get; private set; }
        public bool Critical { get; private set; }
        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// The extensions of a certificate. Only the ones read from the library are held, so the
    /// native array sent with a template is always empty.
    /// </summary>
    public class ExtensionCollection : CollectionBase, IEnumerable
    {
        internal int Add(Extension ext)
        {
            return InnerList.Add(ext);
        }

        public Extension this[int index]
        {
            get { return (Extension)InnerList[index]; }
        }

        internal IntPtr _Get()
        {
            return IntPtr.Zero;
        }

        internal static void _Free(int num, IntPtr p)
        {
        }
    }
}
