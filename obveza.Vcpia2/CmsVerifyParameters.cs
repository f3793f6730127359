/*
 * Collects CMS signature-verification options and converts them into the native verify_param_t
 * structure. Callers set the flags, key usage, required policies and EKUs, the signature index to
 * delete and the minimum signature count. _Fill copies these into the struct, passing the policy
 * and EKU collections through their _Get routines along with their counts. _Free takes the same
 * struct by ref, hands those arrays back to the collections' _Free routines and zeroes the fields.
 */
namespace obveza.Vcpia2
{
    using obveza.Vcpia2.Interop;
    using System;

    public class CmsVerifyParameters
    {
        private CmsVerifyFlags _flags;
        private KeyUsageExtension _keyUsage;
        private PolicyCollection _policies;
        private ExtendedKeyUsageCollection _ekus;
        private int _signToDelete;
        private int _minSigns;

        public CmsVerifyParameters()
        {
            this._flags = 0;
            this._keyUsage = new KeyUsageExtension(0U);
            this._policies = new PolicyCollection();
            this._ekus = new ExtendedKeyUsageCollection();
            // -1 is passed unchanged as nSignToDelete unless SignToDelete is set.
            this._signToDelete = -1;
            this._minSigns = 0;
        }

        public ExtendedKeyUsageCollection Ekus
        {
            get
            {
                return this._ekus;
            }
        }

        /// <summary>
        /// Flags, SignToDelete and MinimumSignNumber are write-only and are read only in _Fill.
        /// Setting Flags replaces the whole set rather than adding to it.
        /// </summary>
        public CmsVerifyFlags Flags
        {
            set
            {
                this._flags = value;
            }
        }

        public int SignToDelete
        {
            set
            {
                this._signToDelete = value;
            }
        }

        public int MinimumSignNumber
        {
            set
            {
                this._minSigns = value;
            }
        }

        /// <summary>
        /// Each call appends one policy, and null is rejected before a Policy is built.
        /// </summary>
        public void AddPolicy(string pol)
        {
            if (pol == null)
            {
                throw new ArgumentNullException("pol");
            }
            this._policies.Add(new Policy(pol));
        }

        /// <summary>
        /// eku is passed straight to the ExtendedKeyUsage constructor without a null check here.
        /// </summary>
        public void AddExtendedKeyUsage(string eku)
        {
            this._ekus.Add(new ExtendedKeyUsage(eku));
        }

        public KeyUsages KeyUsage
        {
            get
            {
                // The extension is rebuilt with zero usages if the field is ever null, so the
                // getter and setter do not dereference null.
                if (this._keyUsage == null)
                {
                    this._keyUsage = new KeyUsageExtension(0U);
                }
                return this._keyUsage.Value;
            }
            set
            {
                if (this._keyUsage == null)
                {
                    this._keyUsage = new KeyUsageExtension(0U);
                }
                this._keyUsage.Value = value;
            }
        }

        /// <summary>
        /// Every managed flag is copied to the native bit of the same value, so each enum constant
        /// must match the native bit. ReqiureAttachedChain (0x20000) is passed on as well.
        /// </summary>
        internal bool _Fill(out VcertInterop.verify_param_t param)
        {
            // The out struct must be fully assigned, so the flag starts at 0. Each known flag is
            // then ORed in one by one. For example, SignerPolicies|DoNotCheckTimes (0x410) gives
            // param.flag 0x410. A bit outside the tested set, such as 0x40 cast into
            // CmsVerifyFlags, is dropped.
            param.flag = 0;
            if ((this._flags & CmsVerifyFlags.DeleteSignatures) != 0)
            {
                param.flag |= 4;
            }
            if ((this._flags & CmsVerifyFlags.SignerKeyUsages) != 0)
            {
                param.flag |= 8;
            }
            if ((this._flags & CmsVerifyFlags.SignerPolicies) != 0)
            {
                param.flag |= 0x10;
            }
            if ((this._flags & CmsVerifyFlags.SignerExtKeyUsages) != 0)
            {
                param.flag |= 0x20;
            }
            if ((this._flags & CmsVerifyFlags.MinimumSignatures) != 0)
            {
                param.flag |= 0x80;
            }
            if ((this._flags & CmsVerifyFlags.DoNotCheckTimes) != 0)
            {
                param.flag |= 0x400;
            }
            if ((this._flags & CmsVerifyFlags.DoNotAddSigner) != 0)
            {
                param.flag |= 0x800;
            }
            if ((this._flags & CmsVerifyFlags.IgnoreAttachedSigner) != 0)
            {
                param.flag |= 0x1000;
            }
            if ((this._flags & CmsVerifyFlags.UseRevocationTime) != 0)
            {
                param.flag |= 0x2000;
            }
            if ((this._flags & CmsVerifyFlags.DoNotAddAttachedSigner) != 0)
            {
                param.flag |= 0x4000;
            }
            if ((this._flags & CmsVerifyFlags.RequireAttachedSigner) != 0)
            {
                param.flag |= 0x8000;
            }
            if ((this._flags & CmsVerifyFlags.UseAttachedChain) != 0)
            {
                param.flag |= 0x10000;
            }
            if ((this._flags & CmsVerifyFlags.ReqiureAttachedChain) != 0)
            {
                param.flag |= 0x20000;
            }
            // _keyUsage is set in the constructor and restored by KeyUsage if it is null, so _Get
            // is called on an object.
            param.keyUsage = this._keyUsage._Get();
            // Each count sits next to its array; _Free relies on these counts to decide whether to
            // release the arrays.
            param.policyNum = this._policies.Count;
            param.policies = this._policies._Get();
            param.extkeyusageNum = this._ekus.Count;
            param.extKeyUsage = this._ekus._Get();
            // No extra extensions are ever sent; the count is 0 and the pointer is empty.
            param.extensionNum = 0;
            param.extensions = IntPtr.Zero;
            param.nSignToDelete = this._signToDelete;
            param.minsigns = this._minSigns;
            // A fixed value, not tied to any property of this class.
            param.info = 0x7FFFF;
            param.mycert = IntPtr.Zero;
            // No path returns false, so callers cannot use the result to detect a failure.
            return true;
        }

        /// <summary>
        /// Because param is passed by ref, the zeroed counts and pointers are visible to the
        /// caller. A second call then skips both collection frees, since the counts are 0.
        /// </summary>
        internal static void _Free(ref VcertInterop.verify_param_t param)
        {
            if (param.policyNum > 0)
            {
                PolicyCollection._Free(param.policyNum, param.policies);
            }
            param.policyNum = 0;
            param.policies = IntPtr.Zero;
            if (param.extkeyusageNum > 0)
            {
                ExtendedKeyUsageCollection._Free(param.extkeyusageNum, param.extKeyUsage);
            }
            param.extkeyusageNum = 0;
            param.extKeyUsage = IntPtr.Zero;
            // Called even when mycert is IntPtr.Zero, which is how _Fill leaves it.
            CertificateId._Free(param.mycert);
        }

        /// <summary>
        /// Each value equals the native bit _Fill sets for it, so a constant's value must not
        /// change without changing _Fill. NoFlag is never tested.
        /// </summary>
        [Flags]
        public enum CmsVerifyFlags
        {
            NoFlag = 0,
            DeleteSignatures = 4,
            SignerKeyUsages = 8,
            SignerPolicies = 0x10,
            SignerExtKeyUsages = 0x20,
            MinimumSignatures = 0x80,
            DoNotCheckTimes = 0x400,
            DoNotAddSigner = 0x800,
            IgnoreAttachedSigner = 0x1000,
            UseRevocationTime = 0x2000,
            DoNotAddAttachedSigner = 0x4000,
            RequireAttachedSigner = 0x8000,
            UseAttachedChain = 0x10000,
            ReqiureAttachedChain = 0x20000
        }
    }
}
