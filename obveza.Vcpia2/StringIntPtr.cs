using System;
using System.Text;
using System.Runtime.InteropServices;

namespace obveza.Vcpia2
{
    /// <summary>
    /// Utility class used to hold unmanaged string pointer (for the use of function calls)
    /// </summary>
    public class StringIntPtr
    {
        /// <summary>
        /// Points to a zero-terminated windows-1251 copy of the string in the unmanaged heap. It
        /// stays valid until the finalizer frees it.
        /// </summary>
        public IntPtr pnt;

        public StringIntPtr(string s)
        {
            byte[] b = Encoding.GetEncoding("windows-1251").GetBytes(s);
            // This grows the buffer by one byte for the terminating zero. For example, "abc"
            // becomes 4 bytes.
            Array.Resize<byte>(ref b, b.Length + 1);
            b[s.Length] = 0;

            // Each element is one byte, so size equals the buffer length including the terminator.
            int size = Marshal.SizeOf(b[0]) * b.Length;
            pnt = Marshal.AllocHGlobal(size);
            Marshal.Copy(b, 0, pnt, size);
        }

        // destructor
        ~StringIntPtr()
        {
            Marshal.FreeHGlobal(pnt);
            pnt = IntPtr.Zero;
        }
    }
}
