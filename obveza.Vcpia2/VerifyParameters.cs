/*
 * Collects the options for a signature verification and turns them into the native verify_param_t
 * structure used by the interop layer. Callers set flags, key usage, policies and extended key
 * usages. _Fill then builds the structure from that state, and the static _Free releases what
 * _Fill took from the policy and EKU collections. _Fill and _Free are meant to be used as a pair
 * around each native call.
 */
using obveza.Vcpia2.Interop;
using System;

namespace obveza.Vcpia2
{
    public class VerifyParameters
    {
        /// <summary>
        /// Each member has the same numeric value as its native VERIFY_ constant, but _Fill still
        /// tests and translates each bit one by one. A new member therefore needs both an entry
        /// here and a matching test in _Fill.
        /// </summary>
        [Flags]
        public enum VerifyFlags
        {
            NoFlag              = 0,
            VerifyKeyUsage      = VcertInterop.VERIFY_KEY_USAGE,
            VerifyPolicy        = VcertInterop.VERIFY_POLICY,
            VerifyExtendedKeyUsage = VcertInterop.VERIFY_EXTENDED_KEY_USAGE,
            VerifyMinimumSigns  = VcertInterop.VERIFY_MINIMUM_SIGNS,
            NoCrlCheck          = VcertInterop.VERIFY_DO_NOT_CRL_CHECK,
            NoTimeCheck         = VcertInterop.VERIFY_DO_NOT_CHECK_KEY_TIME,
            NoCacheCertificate  = VcertInterop.VERIFY_DO_NOT_CACHE_CERTIFICATE,
            NoAttachedCertificate=VcertInterop.VERIFY_DO_NOT_CHECK_ATTACHED_CERTIFICATE,
            UseRevocationTime   = VcertInterop.VERIFY_USE_REVOCATION_TIME
        }

        VerifyFlags     _flags;
        bool            _pkcs7;
        bool            _detached;
        bool            _deleteSign;
        KeyUsageExtension _keyUsage;
        PolicyCollection _policies;
        ExtendedKeyUsageCollection _ekus;
        ExtensionCollection _exts;
        int             _signToDelete;
        int             _minSigns;

        /// <summary>
        /// The defaults set Pkcs7 and nothing else: no flags, an empty key usage, empty policy and
        /// EKU lists, no minimum signature count and an attached, non-deleting signature.
        /// </summary>
        public VerifyParameters()
        {
            _pkcs7 = true;
            _flags = VerifyFlags.NoFlag;
            _detached = false;
            _deleteSign = false;
            _keyUsage = new KeyUsageExtension(0);
            _policies = new PolicyCollection();
            _ekus = new ExtendedKeyUsageCollection();
            _exts = new ExtensionCollection();
            _signToDelete = -1; // do no delete any signature
            _minSigns = 0;
        }
        public ExtendedKeyUsageCollection Ekus
        {
            get { return _ekus; }
        }
        public bool Pkcs7
        {
            get { return _pkcs7; }
            set { _pkcs7 = value; }
        }
        public bool Detached
        {
            get { return _detached; }
            set { _detached = value; }
        }
        public bool DeleteSignature
        {
            get { return _deleteSign; }
            set{ _deleteSign = value; }
        }
        /// <summary>
        /// Flags, SignToDelete and MinimumSignNumber are write-only, and only _Fill reads their
        /// values.
        /// </summary>
        public VerifyFlags Flags { set { _flags = value; } }
        public int SignToDelete { set { _signToDelete = value; } }
        public int MinimumSignNumber { set { _minSigns = value; } }

        /// <summary>
        /// Null is rejected here, and each added string becomes one entry counted into policyNum by
        /// _Fill.
        /// </summary>
        public void AddPolicy(string pol)
        {
            if (pol == null)
                throw new ArgumentNullException("pol");

            _policies.Add(new Policy(pol));
        }
        /// <summary>
        /// Added entries affect verification only when VerifyExtendedKeyUsage is also set in Flags;
        /// _Fill ignores that flag for an empty list.
        /// </summary>
        public void AddExtendedKeyUsage(string eku)
        {
            _ekus.Add(new ExtendedKeyUsage(eku));
        }
        /// <summary>
        /// Both accessors recreate an empty key usage extension if the field is null, so the field
        /// is never dereferenced while null.
        /// </summary>
        public KeyUsages KeyUsage
        {
            get
            {
                if(_keyUsage==null)
                    _keyUsage=new KeyUsageExtension(0);
                return _keyUsage.Value;
            }
            set
            {
                if (_keyUsage == null)
                    _keyUsage = new KeyUsageExtension(0);
                _keyUsage.Value = value;
            }
        }

        /// <summary>
        /// Always returns true. The native flag word starts at zero and each managed option ORs in
        /// its own constant, with policy and EKU checking requested only when their list is
        /// non-empty. For example, Flags = VerifyPolicy | NoCrlCheck with no policy added yields
        /// only VERIFY_DO_NOT_CRL_CHECK.
        /// </summary>
        internal bool _Fill(out VcertInterop.verify_param_t param)
        {
            param.flag = 0;
            if (_detached)
                param.flag |= VcertInterop.SIGN_DETACHED;
            if (_deleteSign)
                param.flag |= VcertInterop.SIGN_DELETE_SIGN;
            if ((_flags & VerifyFlags.VerifyKeyUsage) != 0)
                param.flag |= VcertInterop.VERIFY_KEY_USAGE;
            if ((_flags & VerifyFlags.VerifyPolicy) != 0 && _policies.Count > 0)
                param.flag |= VcertInterop.VERIFY_POLICY;
            if ((_flags & VerifyFlags.VerifyExtendedKeyUsage) != 0 && _ekus.Count >0)
                param.flag |= VcertInterop.VERIFY_EXTENDED_KEY_USAGE;
            if ((_flags & VerifyFlags.VerifyMinimumSigns) != 0)
                param.flag |= VcertInterop.VERIFY_MINIMUM_SIGNS;
            if ((_flags & VerifyFlags.NoCrlCheck) != 0)
                param.flag |= VcertInterop.VERIFY_DO_NOT_CRL_CHECK;
            if ((_flags & VerifyFlags.NoTimeCheck) != 0)
                param.flag |= VcertInterop.VERIFY_DO_NOT_CHECK_KEY_TIME;
            if ((_flags & VerifyFlags.NoCacheCertificate) != 0)
                param.flag |= VcertInterop.VERIFY_DO_NOT_CACHE_CERTIFICATE;
            if ((_flags & VerifyFlags.NoAttachedCertificate) != 0)
                param.flag |= VcertInterop.VERIFY_DO_NOT_CHECK_ATTACHED_CERTIFICATE;
            if ((_flags & VerifyFlags.UseRevocationTime) != 0)
                param.flag |= VcertInterop.VERIFY_USE_REVOCATION_TIME;
            // The key usage, policy and EKU values taken from the collections here are the ones
            // _Free releases after the native call.
            param.keyUsage = _keyUsage._Get();
            param.policyNum = _policies.Count;
            param.policies = _policies._Get();
            param.extkeyusageNum = _ekus.Count;
            param.extKeyUsage = _ekus._Get();
            // Extensions and the own-certificate handle are always sent empty.
            param.extensionNum = 0;
            param.extensions = IntPtr.Zero;
            param.nSignToDelete = _signToDelete;
            param.minsigns = _minSigns;
            param.info = 0x7FFFF;
            param.mycert=IntPtr.Zero;
            return true;
        }
        /// <summary>
        /// Frees a structure produced by _Fill. Each count is reset to zero and its pointer cleared
        /// after freeing, so a second call on the same structure skips the collection frees.
        /// </summary>
        internal static void _Free(ref VcertInterop.verify_param_t param)
        {
            if(param.policyNum>0) PolicyCollection._Free(param.policyNum, param.policies);
            param.policyNum = 0;
            param.policies = IntPtr.Zero;
            if (param.extkeyusageNum > 0) ExtendedKeyUsageCollection._Free(param.extkeyusageNum, param.extKeyUsage);
            param.extkeyusageNum = 0;
            param.extKeyUsage = IntPtr.Zero;
            CertificateId._Free(param.mycert);
        }
    }
}
