/*
 * Holds a set of optional name strings and copies them to and from native alternative-name
 * structures. One constructor and `_Set` overload reads a structure whose fields are already
 * managed strings. The other reads a structure of raw pointers and turns each into an ANSI string.
 * `_Fill` writes the values back into the string-based structure for a call into native code.
 * `_IsSpecified` tells `Certificate` whether this name holds anything worth flagging as present. A
 * null field means "not present" throughout; the public properties set and read the fields without
 * any checks.
 */
using System;
using System.Runtime.InteropServices; //Marshal

namespace obveza.Vcpia2
{
    /// <summary>
    /// Class with alternative names. Used by both issuer alternative name and subject alternative name.
    /// </summary>
    public class AlternativeName
    {
        /// <summary>
        /// Constructs class.
        /// </summary>
        public AlternativeName() : base()
        {
            
        }

        /// <summary>
        /// Builds from the structure whose fields are marshalled as strings; the work is done by
        /// the matching `_Set` overload after the default constructor leaves every field null.
        /// </summary>
        internal AlternativeName(ref Interop.VcertInterop.altname_t altName) : this()
        {
	        _Set(ref altName);
        }

        /// <summary>
        /// Builds from the structure whose fields are raw native pointers; the matching `_Set`
        /// overload turns each non-zero pointer into a string.
        /// </summary>
        internal AlternativeName(ref Interop.VcertInterop.altname_tt altName) : this()
        {
	        _Set(ref altName);
        }

        /// <summary>
        /// Copies a field only when the source value is non-null, so a null in the structure leaves
        /// the current value as it was. On a fresh instance that value is null. On an instance that
        /// already holds values, a call merges the structure into them instead of replacing them
        /// all.
        /// </summary>
        internal void _Set(ref Interop.VcertInterop.altname_t altName)
        {
            // Each check follows the same pattern: a null source keeps the existing value, any
            // other value, including an empty string, overwrites it.
            if (altName.emailAddress != null)
            {
                _emailAddress = altName.emailAddress;
            }
            if (altName.DNS != null)
            {
                _DNS = altName.DNS;
            }
            if (altName.URI != null)
            {
                _URI = altName.URI;
            }
            if (altName.IP != null)
            {
                _IP = altName.IP;
            }
            if (altName.organizationName != null)
            {
                _organizationName = altName.organizationName;
            }
            if (altName.registredAddress != null)
            {
                _registredAddress = altName.registredAddress;
            }
            if (altName.surname != null)
            {
                _surname = altName.surname;
            }
            if (altName.businessCategory != null)
            {
                _businessCategory = altName.businessCategory;
            }
            if (altName.telephoneNumber != null)
            {
                _telephoneNumber = altName.telephoneNumber;
            }
            if (altName.description != null)
            {
                _description = altName.description;
            }
            if (altName.accountNumber != null)
            {
                _accountNumber = altName.accountNumber;
            }
            if (altName.bankId != null)
            {
                _bankId = altName.bankId;
            }
            if (altName.physicalDelivery != null)
            {
                _physicalDelivery = altName.physicalDelivery;
            }
            if (altName.exchangeAddress != null)
            {
                _exchangeAddress = altName.exchangeAddress;
            }
        }

        /// <summary>
        /// Each pointer is read as a null-terminated ANSI string, and the result is a new managed
        /// string. The native buffer is not freed or kept here, so its lifetime stays with whoever
        /// allocated it. A zero pointer leaves the current value untouched, as in the string
        /// overload.
        /// </summary>
        internal void _Set(ref Interop.VcertInterop.altname_tt altName)
        {
            // An empty native string, a pointer to a single terminator, gives an empty managed
            // string rather than null. `_IsSpecified` later treats that as not present.
            if (IntPtr.Zero != altName.emailAddress)
            {
                _emailAddress = Marshal.PtrToStringAnsi(altName.emailAddress);
            }
            if (IntPtr.Zero != altName.DNS)
            {
                _DNS = Marshal.PtrToStringAnsi(altName.DNS);
            }
            if (IntPtr.Zero != altName.URI)
            {
                _URI = Marshal.PtrToStringAnsi(altName.URI);
            }
            if (IntPtr.Zero != altName.IP)
            {
                _IP = Marshal.PtrToStringAnsi(altName.IP);
            }
            if (IntPtr.Zero != altName.organizationName)
            {
                _organizationName = Marshal.PtrToStringAnsi(altName.organizationName);
            }
            if (IntPtr.Zero != altName.registredAddress)
            {
                _registredAddress = Marshal.PtrToStringAnsi(altName.registredAddress);
            }
            if (IntPtr.Zero != altName.surname)
            {
                _surname = Marshal.PtrToStringAnsi(altName.surname);
            }
            if (IntPtr.Zero != altName.businessCategory)
            {
                _businessCategory = Marshal.PtrToStringAnsi(altName.businessCategory);
            }
            if (IntPtr.Zero != altName.telephoneNumber)
            {
                _telephoneNumber = Marshal.PtrToStringAnsi(altName.telephoneNumber);
            }
            if (IntPtr.Zero != altName.description)
            {
                _description = Marshal.PtrToStringAnsi(altName.description);
            }
            if (IntPtr.Zero != altName.accountNumber)
            {
                _accountNumber = Marshal.PtrToStringAnsi(altName.accountNumber);
            }
            if (IntPtr.Zero != altName.bankId)
            {
                _bankId = Marshal.PtrToStringAnsi(altName.bankId);
            }
            if (IntPtr.Zero != altName.physicalDelivery)
            {
                _physicalDelivery = Marshal.PtrToStringAnsi(altName.physicalDelivery);
            }
            if (IntPtr.Zero != altName.exchangeAddress)
            {
                _exchangeAddress = Marshal.PtrToStringAnsi(altName.exchangeAddress);
            }
        }

        /// <summary>
        /// Copies every field, nulls included, into the caller's structure, so values already in
        /// the structure are overwritten rather than merged. This is the reverse of `_Set`, which
        /// skips nulls.
        /// </summary>
        internal bool _Fill(ref Interop.VcertInterop.altname_t altName)
        {
            altName.emailAddress = _emailAddress;
            altName.DNS = _DNS;
            altName.URI = _URI;
            altName.IP = _IP;
            altName.organizationName = _organizationName;
            altName.registredAddress = _registredAddress;
            altName.surname = _surname;
            altName.businessCategory = _businessCategory;
            altName.telephoneNumber = _telephoneNumber;
            altName.description = _description;
            altName.accountNumber = _accountNumber;
            altName.bankId = _bankId;
            altName.physicalDelivery = _physicalDelivery;
            altName.exchangeAddress = _exchangeAddress;

	        // The result is true on every path; callers such as `Certificate._Fill` ignore it.
	        return true;
        }

        internal bool _IsSpecified()
        {
	        // True as soon as one field is non-null and non-empty. For example, DNS set to "" with
	        // every other field null gives false, while DNS set to "a.example" alone gives true.
	        // `Certificate._CalculateFields` uses this to decide whether to set the IAN or SAN
	        // bit, so an instance holding only empty strings is reported to native code as absent.
	        return (
		        (_emailAddress != null && _emailAddress.Length > 0) ||
		        (_DNS != null && _DNS.Length > 0) ||
		        (_URI != null && _URI.Length > 0) ||
		        (_IP != null && _IP.Length > 0) ||
		        (_organizationName != null && _organizationName.Length > 0) ||
		        (_registredAddress != null && _registredAddress.Length > 0) ||
		        (_surname != null && _surname.Length > 0) ||
		        (_businessCategory != null && _businessCategory.Length > 0) ||
		        (_telephoneNumber != null && _telephoneNumber.Length > 0) ||
		        (_description != null && _description.Length > 0) ||
		        (_accountNumber != null && _accountNumber.Length > 0) ||
		        (_bankId != null && _bankId.Length > 0) ||
		        (_physicalDelivery != null && _physicalDelivery.Length > 0) ||
		        (_exchangeAddress != null && _exchangeAddress.Length > 0)
		        );
        }

        /// <summary>
        /// An email address.
        /// </summary>
        public String EmailAddress
        {
            get
            {
                return (this._emailAddress);
            }
            // No validation is done: null and empty strings are both accepted, and both count as
            // not present in `_IsSpecified`.
            set
            {
                _emailAddress = value;
            }
        }

        /// <summary>
        /// A DNS.
        /// </summary>
        public String DNS
        {
            get
            {
                return (this._DNS);
            }
            set
            {
                _DNS = value;
            }
        }

        /// <summary>
        /// An URI.
        /// </summary>
        public String URI
        {
            get
            {
                return (this._URI);
            }
            set
            {
                _URI = value;
            }
        }

        /// <summary>
        /// An IP.
        /// </summary>
        public String IPAddress
        {
            get
            {
                return (this._IP);
            }
            // The address is held as a plain string. Its format is not checked here and is passed
            // through to the native structure as given.
            set
            {
                _IP = value;
            }
        }

        /// <summary>
        /// An organization name.
        /// </summary>
        public String OrganizationName
        {
            get
            {
                return (this._organizationName);
            }
            set
            {
                _organizationName = value;
            }
        }    
    
        /// <summary>
        /// A registred address.
        /// </summary>
        public String RegistredAddress
        {
            get
            {
                return (this._registredAddress);
            }
            set
            {
                _registredAddress = value;
            }
        }

        /// <summary>
        /// A surname.
        /// </summary>
        public String Surname
        {
            get
            {
                return (this._surname);
            }
            set
            {
                _surname = value; 
            }
        }

        /// <summary>
        /// A business category.
        /// </summary>
        public String BusinessCategory
        {
            get
            {
                return (this._businessCategory);
            }
            set
            {
                _businessCategory = value;
            }
        }

        /// <summary>
        /// A telephone number.
        /// </summary>
        public String TelephoneNumber
        {
            get
            {
                return (this._telephoneNumber);
            }
            set
            {
                _telephoneNumber = value;
            }
        }

        /// <summary>
        /// A description.
        /// </summary>
        public String Description
        {
            get
            {
                return (this._description);
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// An account number.
        /// </summary>
        public String AccountNumber
        {
            get
            {
                return (this._accountNumber);
            }
            set
            {
                _accountNumber = value;
            }
        }

        /// <summary>
        /// A bank ID.
        /// </summary>
        public String BankId
        {
            get
            {
                return (this._bankId);
            }
            set
            {
                _bankId = value;
            }
        }

        /// <summary>
        /// A physical delivery information.
        /// </summary>
        public String PhysicalDelivery
        {
            get
            {
                return (this._physicalDelivery);
            }
            set
            {
                _physicalDelivery = value;
            }
        }

        /// <summary>
        /// An exchange address.
        /// </summary>
        public String ExchangeAddress
        {
            get
            {
                return (this._exchangeAddress);
            }
            set
            {
                _exchangeAddress = value;
            }
        }

        /// <summary>
        /// A notes address.
        /// </summary>
        public String NotesAddress
        {
            get
            {
                return (this._notesAddress);
            }
            set
            {
                _notesAddress = value;
            }
        }

        /// <summary>
        /// These fields start as null, and null is the "not present" marker that `_Set`, `_Fill`
        /// and `_IsSpecified` all rely on.
        /// </summary>
        private String _emailAddress;
        private String _DNS;
        private String _URI;
        private String _IP;
        private String _organizationName;
        private String _registredAddress;
        private String _surname;
        private String _businessCategory;
        private String _telephoneNumber;
        private String _description;
        private String _accountNumber;
        private String _bankId;
        private String _physicalDelivery;
        private String _exchangeAddress;
        private String _notesAddress;
    }
}
