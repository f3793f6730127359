using System;
using System.Runtime.InteropServices; //Marshal

namespace obveza.Vcpia2
{
    /// <summary>
    /// Class with alternative name extensions. Extends AlternativeName class with other name.
    /// </summary>
    public class AltNameEx
    {
        /// <summary>
        /// Constructs class.
        /// </summary>
        public AltNameEx() : base()
        {
            // The collection always exists, so OtherNames never returns null.
            _othernames = new OtherNameCollection();
        }

        /// <summary>
        /// Reads othername_num structures laid out one after another, starting at the othernames
        /// pointer. The pointer must cover that many elements; it is read and not freed.
        /// </summary>
        internal AltNameEx(Interop.VcertInterop.altname_ex_t altnameex) : this()
        {
	        // The stored count is taken from the native structure; _Fill recomputes it from
	        // OtherNames.
	        _othername_num = altnameex.othername_num;
            IntPtr offset = IntPtr.Zero;

	        if (altnameex.othername_num > 0)
	        {
		        offset = altnameex.othernames;
		        for (int i = 0; i < altnameex.othername_num; i++)
		        {
                    Interop.VcertInterop.othername_t tempOtherName = (Interop.VcertInterop.othername_t)Marshal.PtrToStructure(offset, typeof(Interop.VcertInterop.othername_t));

			        _othernames.Add( new OtherName(tempOtherName));

                    // Moves by the marshalled size of one element. For example, with a 16-byte
                    // othername_t the third element is read at othernames + 32.
                    offset = new IntPtr(offset.ToInt64() + Marshal.SizeOf(tempOtherName));
		        }
	        }
        }

        /// <summary>
        /// The count comes from the collection's size, and the array
        /// from _Get. The caller must later pass the same structure to _Free.
        /// </summary>
        internal void _Fill(ref Interop.VcertInterop.altname_ex_t altnameex)
        {
	        _othername_num = (uint)_othernames.Count;
	        altnameex.othername_num = _othername_num;
	        altnameex.othernames = _othernames._Get();
        }

        /// <summary>
        /// Frees memory allocated during _Fill call.
        /// </summary>
        /// <param name="altnameex">Alternative name to free.</param>
        internal static void _Free(ref Interop.VcertInterop.altname_ex_t altnameex)
        {
	        // Frees using the count and pointer that are in the structure, so it has to be called
	        // before those fields are changed.
	        OtherNameCollection._Free(altnameex.othername_num, altnameex.othernames);
	        // Zeroing the fields makes a second _Free call see an empty array.
	        altnameex.othername_num = 0;
            altnameex.othernames = IntPtr.Zero;
        }

        /// <summary>
        /// Collection of other names.
        /// </summary>
        public OtherNameCollection OtherNames
        {
            get
            {
                return (this._othernames);
            }
        }

        private uint _othername_num;
        
        private OtherNameCollection _othernames;
    }
}
