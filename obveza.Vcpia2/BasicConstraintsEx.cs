using System;
using System.Runtime.InteropServices; //Marshal

namespace obveza.Vcpia2
{
    /// <summary>
    /// Class with basic constraints. Extends BasicConstraints with pathLength field.
    /// </summary>
    public class BasicConstraintsEx
    {
        /// <summary>
        /// Constructs class.
        /// </summary>		
        /// <param name="bcex">Structure containing basic constraints fields.</param>
        internal BasicConstraintsEx(Interop.VcertInterop.basic_constraints_ex_t bcex)
        {
	        // Values are copied as they are, with no range checks, and the class exposes no
	        // setters.
	        _ca = bcex.ca;	
	        _pathlen = bcex.pathlen;
        }

        /// <summary>
        /// Value of CA field of BasicConstraintsEx structure.
        /// </summary>
        public UInt32 CA
        {
            get
            {
                return (this._ca);
            }
        }

        /// <summary>
        /// Value of pathlen field of BasicConstraintsEx structure.
        /// </summary>
        public Int32 PathLen
        {
            get
            {
                return (this._pathlen);
            }
        }


        private UInt32 _ca;
        private Int32 _pathlen;
    }
}
