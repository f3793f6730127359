/*
 * Holds an empty enumeration handle and the combined store and object flags as a raw uint.
 */
namespace obveza.Vcpia2
{
    using obveza.Vcpia2.Interop;
    using System;

    public class EnumStoreCtx
    {
        internal IntPtr _hEnu;
        internal uint _flag;

        public EnumStoreCtx(EnumStoreFlag flag)
        {
            this._hEnu = IntPtr.Zero;
            // For example, StoreLocal|ObjectCert is stored as 0x102.
            this._flag = (uint) flag;
        }

        [Flags]
        public enum EnumStoreFlag : uint
        {
            StoreLdap = 4,
            StoreLocal = 2,
            StorePersonal = 1,
            StoreURI = 8,
            ObjectCert = 0x100,
            ObjectCrl = 0x200
        }
    }
}
