/*
 * Holds certificate fields in managed form and converts them to and from two native certificate
 * structures. The internal constructors read either a structure of managed strings or one of raw
 * ANSI pointers. They walk the native arrays of policies, extended key usages and extensions, and
 * copy the encoded certificate and hash bytes. `_Fill` turns the object back into a
 * `certificate_t`, working out the presence bitmask with `_CalculateFields` and allocating
 * unmanaged memory. The caller must release that memory by passing the same structure to `_Free`.
 * The public setters reject null and record a bit in `_fields`. Of those bits, only the
 * qualified-subject and algorithm-as-OID flags are read back when the native bitmask is built.
 */
using System;
using System.Text;
using System.Runtime.InteropServices; //Marshal

namespace obveza.Vcpia2
{
    /// <summary>
    /// Class with certificate fileds.
    /// </summary>
    public class Certificate
    {
        /// <summary>
        /// Constructs class.
        /// </summary>
        public Certificate() : base()
        {
            // `_fields` starts empty, so a new certificate reports neither the qualified-subject
            // nor the algorithm-as-OID flag.
            _fields = 0;

            // The alternative names and collections are created here and their setters reject
            // null. `_Fill` can therefore dereference them without checks, and an empty instance
            // simply adds no presence bit.
            _issuerAltName = new AlternativeName();
            _subjectAltName = new AlternativeName();

            _policies = new PolicyCollection();
            _extKeyUsage = new ExtendedKeyUsageCollection();
            _extensions = new ExtensionCollection();
        }

        /// <summary>
        /// Reads a structure whose text fields are converted with `ToString`. A null text field
        /// leaves the managed field null, so `_CalculateFields` treats it as absent.
        /// </summary>
        internal Certificate(Interop.VcertInterop.certificate_t cert) : this()
        {
            if (cert.issuer != null)
            {
                _issuer = cert.issuer.ToString();
            }
            if (cert.serialNumber != null)
            {
                _serialNumber = cert.serialNumber.ToString();
            }
            if (cert.subject != null)
            {
                _subject = cert.subject.ToString();
            }
            if (cert.algorithm != null)
            {
                _algorithm = cert.algorithm.ToString();
            }

            // Times go through `Time_T2DateTime`; the result is stored as returned, and
            // `_CalculateFields` later treats only `DateTime.MinValue` as unset.
            _notBefore = Interop.VcertInterop.Time_T2DateTime(cert.notBefore);
            _notAfter = Interop.VcertInterop.Time_T2DateTime(cert.notAfter);

            // The key usage value is wrapped even when it is zero, so `_keyUsage` is never null
            // after this constructor.
            _keyUsage = new KeyUsageExtension(cert.keyUsage);

            _notBeforePrivate = Interop.VcertInterop.Time_T2DateTime(cert.notBeforePrivate);
            _notAfterPrivate = Interop.VcertInterop.Time_T2DateTime(cert.notAfterPrivate);

            // The default constructor's empty alternative names are replaced by ones read from the
            // structure, through the `ref` overload that reads managed-string fields.
            _issuerAltName = new AlternativeName(ref cert.issuerAltName);
            _subjectAltName = new AlternativeName(ref cert.subjectAltName);

            if (cert.keyId != null)
            {
                _keyId = cert.keyId.ToString();
            }
            // Each array is walked by moving a pointer forward by the managed size of one element.
            // For example, with `policyNum` 3 the reads are at `policies`, `policies + size` and
            // `policies + 2*size`. If the count is zero or less, the pointer is never touched.
            IntPtr offset = IntPtr.Zero;

            if (cert.policyNum > 0)
            {
                // The count alone controls the walk, so the pointer must reference at least
                // `policyNum` contiguous elements laid out as `policy_t`.
                offset = cert.policies;
                for (int i = 0; i < cert.policyNum; i++)
                {
                    Interop.VcertInterop.policy_t tempPolicy = (Interop.VcertInterop.policy_t)Marshal.PtrToStructure(offset, typeof(Interop.VcertInterop.policy_t));

                    _policies.Add(new Policy(tempPolicy));
                    offset = new IntPtr(offset.ToInt64() + Marshal.SizeOf(typeof(Interop.VcertInterop.policy_t)));
                }
            }
            if (cert.extkeyusageNum > 0)
            {
                offset = cert.extKeyUsage;
                for (int i = 0; i < cert.extkeyusageNum; i++)
                {
                    Interop.VcertInterop.extkeyusage_t tempKeyUsage = (Interop.VcertInterop.extkeyusage_t)Marshal.PtrToStructure(offset, typeof(Interop.VcertInterop.extkeyusage_t));

                    _extKeyUsage.Add(new ExtendedKeyUsage(tempKeyUsage));
                    offset = new IntPtr(offset.ToInt64() + Marshal.SizeOf(typeof(Interop.VcertInterop.extkeyusage_t)));
                }
            }
            if (cert.extensionNum > 0)
            {
                offset = cert.extensions;
                for (int i = 0; i < cert.extensionNum; i++)
                {
                    Interop.VcertInterop.extension_t tempExt = (Interop.VcertInterop.extension_t)Marshal.PtrToStructure(offset, typeof(Interop.VcertInterop.extension_t));

                    _extensions.Add(new Extension(tempExt));
                    offset = new IntPtr(offset.ToInt64() + Marshal.SizeOf(typeof(Interop.VcertInterop.extension_t)));
                }
            }

            // When a length is positive, an array of that length is always created. If the data
            // pointer is zero, the array stays filled with zero bytes instead of being left null.
            // A zero or negative length leaves the field null.
            if (cert.certEncoded.len > 0)
            {
                this._certEncoded = new byte[cert.certEncoded.len];
                if (cert.certEncoded.data != IntPtr.Zero)
                {
                    Marshal.Copy(cert.certEncoded.data, this._certEncoded, 0, cert.certEncoded.len);
                }
            }
            if (cert.certHash.len > 0)
            {
                this._certHash = new byte[cert.certHash.len];
                if (cert.certHash.data != IntPtr.Zero)
                {
                    Marshal.Copy(cert.certHash.data, this._certHash, 0, cert.certHash.len);
                }
            }

            // The native bitmask replaces `_fields` as a whole. This carries over the
            // qualified-subject and algorithm-as-OID flags, which `_CalculateFields` reads from
            // `_fields` rather than deriving from content.
            this._fields = cert.fields;
        }

        /// <summary>
        /// Reads the pointer-based structure: each non-zero text pointer becomes a new ANSI string.
        /// The native memory is not freed here. Arrays, times and byte buffers are handled as in
        /// the other constructor.
        /// </summary>
        internal Certificate(Interop.VcertInterop.certificate_tt cert) : this()
        {
            if (IntPtr.Zero != cert.issuer)
            {
                _issuer =  Marshal.PtrToStringAnsi(cert.issuer);
            }
            if (IntPtr.Zero != cert.serialNumber)
            {
                _serialNumber = Marshal.PtrToStringAnsi(cert.serialNumber);
            }
            if (IntPtr.Zero != cert.subject)
            {
                _subject = Marshal.PtrToStringAnsi(cert.subject);
            }
            if (IntPtr.Zero != cert.algorithm)
            {
                _algorithm = Marshal.PtrToStringAnsi(cert.algorithm);
            }

            _notBefore = Interop.VcertInterop.Time_T2DateTime(cert.notBefore);
            _notAfter = Interop.VcertInterop.Time_T2DateTime(cert.notAfter);

            _keyUsage = new KeyUsageExtension(cert.keyUsage);

            _notBeforePrivate = Interop.VcertInterop.Time_T2DateTime(cert.notBeforePrivate);
            _notAfterPrivate = Interop.VcertInterop.Time_T2DateTime(cert.notAfterPrivate);

            _issuerAltName = new AlternativeName(ref cert.issuerAltName);
            _subjectAltName = new AlternativeName(ref cert.subjectAltName);

            if (IntPtr.Zero != cert.keyId)
            {
                _keyId = Marshal.PtrToStringAnsi(cert.keyId);
            }
            IntPtr offset = IntPtr.Zero;

            // This walk is the same as in the other constructor. `Marshal.SizeOf` on the read
            // element gives the same size as `SizeOf` of its type.
            if (cert.policyNum > 0)
            {
                offset = cert.policies;
                for (int i = 0; i < cert.policyNum; i++)
                {
                    Interop.VcertInterop.policy_t tempPolicy = (Interop.VcertInterop.policy_t)Marshal.PtrToStructure(offset, typeof(Interop.VcertInterop.policy_t));

                    _policies.Add(new Policy(tempPolicy));
                    offset = new IntPtr(offset.ToInt64() + Marshal.SizeOf(tempPolicy));
                }
            }
            if (cert.extkeyusageNum > 0)
            {
                offset = cert.extKeyUsage;
                for (int i = 0; i < cert.extkeyusageNum; i++)
                {
                    Interop.VcertInterop.extkeyusage_t tempKeyUsage = (Interop.VcertInterop.extkeyusage_t)Marshal.PtrToStructure(offset, typeof(Interop.VcertInterop.extkeyusage_t));

                    _extKeyUsage.Add(new ExtendedKeyUsage(tempKeyUsage));
                    offset = new IntPtr(offset.ToInt64() + Marshal.SizeOf(typeof(Interop.VcertInterop.extkeyusage_t)));
                }
            }

            if (cert.certEncoded.len > 0)
            {
                this._certEncoded = new byte[cert.certEncoded.len];
                if (cert.certEncoded.data != IntPtr.Zero)
                {
                    Marshal.Copy(cert.certEncoded.data, this._certEncoded, 0, cert.certEncoded.len);
                }
            }
            if (cert.certHash.len > 0)
            {
                this._certHash = new byte[cert.certHash.len];
                if (cert.certHash.data != IntPtr.Zero)
                {
                    Marshal.Copy(cert.certHash.data, this._certHash, 0, cert.certHash.len);
                }
            }
            // As in the other constructor, the native bitmask is taken whole, so the two flag bits
            // come from the source structure.
            this._fields = cert.fields;
        }

        /// <summary>
        /// Rebuilds the presence bitmask from the current content instead of trusting the bits the
        /// setters put in `_fields`. For example, setting `Issuer` to "" sets ISSUER in `_fields`,
        /// but the length check here leaves it out. A certificate with only `Subject` "CN=x" and
        /// two policies yields SUBJECT | POLICIES.
        /// </summary>
        internal UInt32 _CalculateFields()
        {
	        UInt32 fields = 0;

	        if (_issuer != null && _issuer.Length > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.ISSUER;
	        }
	        if (_serialNumber != null && _serialNumber.Length > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.SN;
	        }	
	        if (_subject != null && _subject.Length > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.SUBJECT;
	        }	

	        // `DateTime.MinValue` is the default of an unassigned `DateTime`, so a time that was
	        // never set or read contributes no bit.
	        if (_notBefore != DateTime.MinValue)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.NOTBEFORE;
	        }
	        if (_notAfter != DateTime.MinValue)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.NOTAFTER;
	        }

	        // A key usage of `UsageNone` counts as absent, even when the object was set explicitly
	        // through the `KeyUsage` property.
	        if (_keyUsage != null && _keyUsage.Value != KeyUsageValues.UsageNone)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.KEYUSAGE;	
	        }

	        // An alternative name counts only when `_IsSpecified` finds at least one non-empty
	        // field, so empty instances from the default constructor add no bit.
	        if (_issuerAltName != null && _issuerAltName._IsSpecified())
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.IAN;
	        }
	        if (_subjectAltName != null && _subjectAltName._IsSpecified())
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.SAN;
	        }

	        if (_notBeforePrivate != DateTime.MinValue)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.NOTBEFOREPRIVATE;
	        }
	        if (_notAfterPrivate != DateTime.MinValue)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.NOTAFTERPRIVATE;
	        }

	        if (_keyId != null && _keyId.Length > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.KEYID;
	        }

	        if (_algorithm != null && _algorithm.Length > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.ALGORITHM;
	        }

	        if (_extKeyUsage != null && _extKeyUsage.Count > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.EXTKEYUSAGE;
	        }

            if (_policies != null && _policies.Count > 0)
            {
                fields |= (uint)Interop.VcertInterop.CertificateFields.POLICIES;
            }

            if (_extensions != null && _extensions.Count > 0)
            {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.EXTENSION;
	        }

            if (_certEncoded != null && _certEncoded.Length > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.CERTENCODED;
	        }

	        if (_certHash != null && _certHash.Length > 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.CERTHASH;
	        }

            // These two bits have no backing content, so they are copied from `_fields` as set by
            // the constructors or the `QualifiedSubject` and `AlgorithmAsOid` properties.
            if ((_fields & (uint)Interop.VcertInterop.CertificateFields.QUALIFIED_SUBJECT) != 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.QUALIFIED_SUBJECT;
	        }
	        if ((_fields & (uint)Interop.VcertInterop.CertificateFields.ALGORITHM_IS_OID) != 0)
	        {
		        fields |= (uint)Interop.VcertInterop.CertificateFields.ALGORITHM_IS_OID;
	        }

            return (fields);
        }

        /// <summary>
        /// Writes the whole certificate into a native structure. It allocates unmanaged memory for
        /// the two byte buffers, and the collections' `_Get` methods supply the array pointers. The
        /// structure must later go to `_Free`, or that memory stays allocated. The result is true
        /// on every path.
        /// </summary>
        internal bool _Fill(ref Interop.VcertInterop.certificate_t cert)
        {
	        // The bitmask is computed first from content, so it matches the values written below.
	        cert.fields = _CalculateFields();

	        cert.issuer = _issuer;
	        cert.serialNumber = _serialNumber;
	        cert.subject = _subject;
	        cert.algorithm = _algorithm;

	        // An unset time, `DateTime.MinValue`, is skipped. The corresponding time field in the
	        // structure keeps whatever value the caller put there; the bitmask reports it as
	        // absent.
	        if (_notBefore != DateTime.MinValue)
	        {
		        cert.notBefore = Interop.VcertInterop.DateTime2Time_T(_notBefore);
	        }
	        if (_notAfter != DateTime.MinValue)
	        {
                cert.notAfter = Interop.VcertInterop.DateTime2Time_T(_notAfter);
	        }

	        // A null key usage is written as 0; in practice `_keyUsage` is null only on an
	        // instance from the default constructor whose `KeyUsage` getter was never read.
	        cert.keyUsage = _keyUsage != null ? _keyUsage._Get() : 0;

            if (_notBeforePrivate != DateTime.MinValue)
	        {
                cert.notBeforePrivate = Interop.VcertInterop.DateTime2Time_T(_notBeforePrivate);
	        }
	        if (_notAfterPrivate != DateTime.MinValue)
	        {
                cert.notAfterPrivate = Interop.VcertInterop.DateTime2Time_T(_notAfterPrivate);
	        }

	        // `AlternativeName._Fill` overwrites every alternative-name field in the structure,
	        // nulls included.
	        _issuerAltName._Fill(ref cert.issuerAltName);
	        _subjectAltName._Fill(ref cert.subjectAltName);

	        cert.keyId = _keyId;

	        // Each count is taken from the collection at the moment of the call, together with the
	        // pointer from `_Get`. Changing a collection between `_Fill` and `_Free` does not
	        // affect what `_Free` releases, since it uses the counts stored in the structure.
	        cert.policyNum = _policies.Count;
	        cert.policies  = _policies._Get();

	        cert.extensionNum = _extensions.Count;
	        cert.extensions = _extensions._Get();

	        cert.extkeyusageNum = _extKeyUsage.Count;
	        cert.extKeyUsage = _extKeyUsage._Get();

	        if (_certEncoded != null && _certEncoded.Length > 0)
	        {
		        cert.certEncoded.len = _certEncoded.Length;
		        // The bytes are copied into new HGlobal memory, which `_Free` releases with
		        // `FreeHGlobal`. When there is no data, the length and pointer are zeroed so
		        // `_Free` skips the release.
		        cert.certEncoded.data =  Marshal.AllocHGlobal(_certEncoded.Length);
		        Marshal.Copy(_certEncoded, 0, cert.certEncoded.data, _certEncoded.Length);
	        }
	        else
	        {
		        cert.certEncoded.len = 0;
		        cert.certEncoded.data = IntPtr.Zero;
	        }

	        if (_certHash != null && _certHash.Length > 0)
	        {
		        cert.certHash.len = _certHash.Length;
                cert.certHash.data = Marshal.AllocHGlobal(_certHash.Length);
                Marshal.Copy(_certHash, 0, cert.certHash.data, _certHash.Length);
	        }
	        else
	        {
		        cert.certHash.len = 0;
		        cert.certHash.data = IntPtr.Zero;
	        }

	        return (true);
        }

        /// <summary>
        /// Frees memory allocated during _Fill call.
        /// </summary>
        /// <param name="cert">Certificate to free.</param>
        internal static void _Free(ref Interop.VcertInterop.certificate_t cert)
        {
	        // Buffers are released only for a non-zero pointer. The pointer and length are then
	        // zeroed, so a second `_Free` on the same structure does not release them again.
	        if (cert.certEncoded.data != IntPtr.Zero)
	        {
		        Marshal.FreeHGlobal(cert.certEncoded.data);
	        }
	        cert.certEncoded.data = IntPtr.Zero;
	        cert.certEncoded.len = 0;

	        if (cert.certHash.data != IntPtr.Zero)
	        {
		        Marshal.FreeHGlobal(cert.certHash.data);
	        }
	        cert.certHash.data = IntPtr.Zero;
	        cert.certHash.len = 0;

	        // Each collection's `_Free` receives the count and pointer written by `_Fill`. The
	        // structure's fields are then reset to zero and null.
	        PolicyCollection._Free(cert.policyNum,cert.policies);
	        cert.policyNum = 0;
	        cert.policies = IntPtr.Zero;

	        ExtendedKeyUsageCollection._Free(cert.extkeyusageNum, cert.extKeyUsage);
	        cert.extkeyusageNum = 0;
            cert.extKeyUsage = IntPtr.Zero;

	        ExtensionCollection._Free(cert.extensionNum, cert.extensions);
	        cert.extensionNum = 0;
            cert.extensions = IntPtr.Zero;

        }


        /// <summary>
        /// An issuer of the certificate.
        /// </summary>
        public String Issuer
        {
            get
            {
                return (this._issuer);
            }
            set
            {
                // Null is rejected, but an empty string is stored and still sets the bit.
                // `_CalculateFields` later leaves that bit out because of the length check.
                if (value == null)
                {
                    throw new ArgumentNullException("Issuer");
                }

                this._issuer = value;

                // Setting this bit records that a value was assigned. `_CalculateFields` decides
                // presence from the content instead, so the bit matters only while `_fields` is
                // read directly.
                _fields |= (uint)Interop.VcertInterop.CertificateFields.ISSUER;
            }
        }	

	    /// <summary>
        /// A serial number of the certificate.
        /// </summary>
        public String SerialNumber
        {
            get
            {
                return (this._serialNumber);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("SerialNumber");
                }

                this._serialNumber = value;

                _fields |= (uint)Interop.VcertInterop.CertificateFields.SN;
            }
        }

	    /// <summary>
        /// A subject of the certificate.
        /// </summary>
        public String Subject
        {
            get
            {
                return (this._subject);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Subject");
                }

                this._subject = value;

                this._fields |= (uint)Interop.VcertInterop.CertificateFields.SUBJECT;
            }
        }

		/// <summary>
        /// An algorithm of the certificate.
        /// </summary>
        public String Algorithm
        {
            get
            {
                return (this._algorithm);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Algorithm");
                }

                this._algorithm = value;

                _fields |= (uint)Interop.VcertInterop.CertificateFields.ALGORITHM;
            }
        }
	    /// <summary>
        /// A notBefore time of the certificate.
        /// </summary>
        public DateTime NotBefore
        {
            get
            {
                return (this._notBefore);
            }
            set
            {
                if (value < DateTime.MinValue || value > DateTime.MaxValue)
                {
                    throw new ArgumentNullException("NotBefore");
                }

                this._notBefore = value;

                this._fields |= (uint)Interop.VcertInterop.CertificateFields.NOTBEFORE;
            }
        }

	    /// <summary>
        /// A not after time of the certificate.
        /// </summary>
        public DateTime NotAfter
        {
            get
            {
                return (this._notAfter);
            }
            set
            {
                if (value < DateTime.MinValue || value > DateTime.MaxValue)
                {
                    throw new ArgumentNullException("NotAfter");
                }

                this._notAfter = value;
	
                this._fields |= (uint)Interop.VcertInterop.CertificateFields.NOTAFTER;
            }
        }

	    /// <summary>
        /// A key usage extension of the certificate.
        /// </summary>
        public KeyUsageExtension KeyUsage
        {
            get
            {
                // The key usage is created on first read with a value of 0. As a result, reading
                // the property never returns null, and an untouched certificate still reports no
                // KEYUSAGE bit as long as 0 means `UsageNone`.
                if (_keyUsage == null)
                {
                    _keyUsage = new KeyUsageExtension(0);
                }

                return this._keyUsage;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("KeyUsage");
                }

                this._keyUsage = value;
	
                _fields |= (uint)Interop.VcertInterop.CertificateFields.KEYUSAGE;
            }
        }


	    /// <summary>
        /// A not before time of the certificate in a private domain.
        /// </summary>
        public DateTime NotBeforePrivate
        {
            get
            {
                return (this._notBeforePrivate);
            }
            set
            {
                if (value < DateTime.MinValue || value > DateTime.MaxValue)
                {
                    throw new ArgumentNullException("NotBeforePrivate");
                }

                this._notBeforePrivate = value;

                this._fields |= (uint)Interop.VcertInterop.CertificateFields.NOTBEFOREPRIVATE;
            }
        }


        /// <summary>
        /// A not after time of the certificate in a private domain.
        /// </summary>
        public DateTime NotAfterPrivate
        {
            get
            {
                return (this._notAfterPrivate);
            }
            set
            {
                if (value < DateTime.MinValue || value > DateTime.MaxValue)
                {
                    throw new ArgumentNullException("NotAfterPrivate");
                }

                this._notAfterPrivate = value;

                this._fields |= (uint)Interop.VcertInterop.CertificateFields.NOTAFTERPRIVATE;
            }
        }

	    /// <summary>
        /// An issuer alternative name.
        /// </summary>
        public AlternativeName IssuerAlternativeName
        {
            get
            {
                return (this._issuerAltName);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("IssuerAlternativeName");
                }

                this._issuerAltName = value;

                this._fields |= (uint)Interop.VcertInterop.CertificateFields.IAN;
            }
        }

        /// <summary>
        /// A subject alternative name.
        /// </summary>
        public AlternativeName SubjectAlternativeName
        {
            get
            {
                return (this._subjectAltName);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("SubjectAlternativeName");
                }

                this._subjectAltName = value;
	
	            this._fields |= (uint)Interop.VcertInterop.CertificateFields.SAN;
            }
        }

	    /// <summary>
        /// A key identifier.
        /// </summary>
        public String KeyIdentifier
        {
            get
            {
                return (this._keyId);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("KeyIdentifier");
                }

                this._keyId = value;
	
                this._fields |= (uint)Interop.VcertInterop.CertificateFields.KEYID;
            }
        }

	    /// <summary>
        /// A policies.
        /// </summary>
        public PolicyCollection Policies
        {
            get
            {
                return (this._policies);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Policies");
                }

                this._policies = value;
	
                this._fields |= (uint)Interop.VcertInterop.CertificateFields.POLICIES;
            }
        }

	    /// <summary>
        /// An extended key usage.
        /// </summary>
        public ExtendedKeyUsageCollection ExtendedKeyUsage
        {
            get
            {
                return (this._extKeyUsage);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ExtendedKeyUsage");
                }

                this._extKeyUsage = value;
	
                this._fields |= (uint)Interop.VcertInterop.CertificateFields.EXTKEYUSAGE;
            }
        }

	    /// <summary>
        /// Extensions.
        /// </summary>
        public ExtensionCollection Extensions
        {
            get
            {
                return (this._extensions);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Extensions");
                }

                this._extensions = value;
	
                this._fields |= (uint)Interop.VcertInterop.CertificateFields.EXTENSION;
            }
        }

	    /// <summary>
        /// An encoded certificate.
        /// </summary>
        public byte[] EncodedCertificate
        {
            get
            {
                if (this._certEncoded != null)
                {
					// A copy is returned, so changing the array a caller receives does not change
					// the stored bytes. A null field gives null, for example when the native
					// length was zero.
					return ((byte[]) this._certEncoded.Clone());
                }

                return (null);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("EncodedCertificate");
                }

                // The input is copied on the way in as well, so the caller can reuse its array
                // afterwards. An empty array is stored but counts as absent in `_CalculateFields`.
                this._certEncoded = (byte[])value.Clone();
	        
                this._fields |= (uint)Interop.VcertInterop.CertificateFields.CERTENCODED;
            }
        }

	    /// <summary>
        /// A certificate hash.
        /// </summary>
        public byte[] CertificateHash
        {
            get
            {
                if (this._certHash != null)
                {
					return ((byte[]) this._certHash.Clone());

                }

                return (null);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("CertificateHash");
                }

                this._certHash = (byte[])value.Clone();
	
               this._fields |= (uint)Interop.VcertInterop.CertificateFields.CERTHASH;
            }
        }

        /// <summary>
        /// A qualified subject.
        /// </summary>
        public bool QualifiedSubject
        {
            get
            {
                return ((this._fields & (uint)Interop.VcertInterop.CertificateFields.QUALIFIED_SUBJECT) != 0);
	        }
	        set
	        {
                // These flags live only in `_fields`. Setting or clearing one changes just that
                // bit, and `_CalculateFields` copies the current state into the native bitmask.
                if (value)
                {
                    this._fields |= (uint)Interop.VcertInterop.CertificateFields.QUALIFIED_SUBJECT;
                }
                else if (value == false)
                {
                    this._fields &= ~(uint)Interop.VcertInterop.CertificateFields.QUALIFIED_SUBJECT;
                }
	        }
        }

        /// <summary>
        /// Encode algorithm OID in the subject.
        /// </summary>
        public bool AlgorithmAsOid
        {
            get
            {
                return ((this._fields & (uint)Interop.VcertInterop.CertificateFields.ALGORITHM_IS_OID) != 0);
            }
            set
            {
                if (value)
                {
                    this._fields |= (uint)Interop.VcertInterop.CertificateFields.ALGORITHM_IS_OID;
                }
                else if (value == false)
                {
                    this._fields &= ~(uint)Interop.VcertInterop.CertificateFields.ALGORITHM_IS_OID;
                }
            }
        }

        /// <summary>
        /// A boolean value which indicates whether the current instant should be within this certificate's validity period.
        /// </summary>
        public bool IsTimeValid
        {
            get
            {
                // Checks the current UTC time against `NotBefore` and `NotAfter` as stored.
                // Whether the comparison is meaningful depends on those values being in the same
                // time base.
                return (WasTimeValid(DateTime.UtcNow));
            }
        }

	    /// <summary>
        /// A boolean value which indicates whether the instant should be within this certificate's validity period.
        /// </summary>
        /// <param name="instant">An instant in time.</param>
        /// <returns>True if instant is within certificate's validity period.</returns>
        public bool WasTimeValid(DateTime instant)
        {
	        // The start is exclusive and the end is inclusive. An instant equal to `NotBefore`
	        // gives false, and one equal to `NotAfter` gives true. With both times unset, both are
	        // `DateTime.MinValue`, and every instant gives false.
	        return (instant > NotBefore && instant <= NotAfter);
        }

	    /// <summary>
        /// A boolean value which indicates whether the current instant should be within this certificate's validity period in a private domain.
        /// </summary>
        public bool IsTimeValidPrivate
        {
	        get
	        {
		        return (WasTimeValidPrivate(DateTime.UtcNow));
	        }
        }

	    /// <summary>
        /// A boolean value which indicates whether the instant should be within this certificate's validity period in a private domain.
        /// </summary>
        /// <param name="instant">An instant in time.</param>
        /// <returns>True if instant is within certificate's validity period.</returns>
        public bool WasTimeValidPrivate(DateTime instant)
        {
	        // The bounds work as in `WasTimeValid`, applied to the private-domain times. Unset
	        // values again make the result false for every instant.
	        return (instant > NotBeforePrivate && instant <= NotAfterPrivate);
        }

        /// <summary>
        /// Returns string represantation of the class.
        /// </summary>
        /// <returns>Class string representation.</returns>
        public override string ToString()
        {
	        StringBuilder ret = new StringBuilder();

	        // Only subject, issuer and serial number are shown, each on its own line. A null field
	        // is written as an empty value.
	        ret.AppendFormat("Subject: {0}{1}", _subject, Environment.NewLine);
	        ret.AppendFormat("Issuer: {0}{1}", _issuer, Environment.NewLine);
	        ret.AppendFormat("Serial: {0}{1}", _serialNumber, Environment.NewLine);

	        return (ret.ToString());
        }

        /// <summary>
        /// This is the bitmask received from native code or built up by the setters. Only the
        /// qualified-subject and algorithm-as-OID bits are read back, by `_CalculateFields` and the
        /// two boolean properties.
        /// </summary>
        private uint _fields;

	    private String _issuer;
	    private String _serialNumber;
	    private String _subject;
	    private String _algorithm;
	    /// <summary>
	    /// `DateTime.MinValue` marks an unset time in `_CalculateFields` and `_Fill`. It is also
	    /// the default value, so a time that was never assigned counts as absent.
	    /// </summary>
	    private DateTime _notBefore;
	    private DateTime _notAfter;

	    /// <summary>
	    /// This field stays null until a native constructor sets it or the `KeyUsage` getter
	    /// creates it.
	    /// </summary>
	    private KeyUsageExtension _keyUsage;

	    private DateTime _notBeforePrivate;
	    private DateTime _notAfterPrivate;

	    private AlternativeName _issuerAltName;
	    private AlternativeName _subjectAltName;

	    private String _keyId;

        private PolicyCollection _policies;         
        private ExtendedKeyUsageCollection _extKeyUsage;         
        private ExtensionCollection _extensions;

	    /// <summary>
	    /// Both byte buffers stay null when absent. Non-null arrays are private copies, thanks to
	    /// the cloning in the properties and the fresh arrays in the constructors.
	    /// </summary>
	    private byte[] _certEncoded;
	    private byte[] _certHash;
    }
}
