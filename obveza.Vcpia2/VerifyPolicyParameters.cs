/*
 * Holds the options for a policy-only certificate check and converts them into the native
 * verify_policy_param_t structure. As with signature verification, _Fill builds the structure from
 * the current state. The static _Free then releases the policy and EKU buffers and the
 * own-certificate handle.
 */
using System;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;

namespace obveza.Vcpia2
{
    public class VerifyPolicyParameters
    {
        /// <summary>
        /// These are literal numbers that _Fill copies into the native flag word unchanged, so each
        /// must equal the native bit it stands for.
        /// </summary>
        [Flags]
        public enum VerifyPolicyFlags
        {
            NoFlag = 0,
            NoTimeCheck = 4,
            DoCrlVerification = 32,
            DoNotCheckKeyTime = 64
        }

        VerifyPolicyFlags _flags;
        int _checktime;
        KeyUsageExtension _keyUsage;
        ExtendedKeyUsageCollection _ekus;
        PolicyCollection _policies;

        public VerifyPolicyParameters()
        {
            _flags = VerifyPolicyFlags.NoFlag;
            _checktime = 0;
            _keyUsage = new KeyUsageExtension(0);
            _ekus = new ExtendedKeyUsageCollection();
            _policies = new PolicyCollection();
        }
        public VerifyPolicyFlags Flags { set { _flags = value; } }
        /// <summary>
        /// Passed through to check_time as is, so 0 is sent if it is never set.
        /// </summary>
        public int CheckTime { set { _checktime = value; } }

        public void AddPolicy(string pol)
        {
            if (pol == null)
                throw new ArgumentNullException("pol");

            _policies.Add(new Policy(pol));
        }
        public void AddExtendedKeyUsage(string eku)
        {
            _ekus.Add(new ExtendedKeyUsage(eku));
        }
        public KeyUsages KeyUsage
        {
            get
            {
                if (_keyUsage == null)
                    _keyUsage = new KeyUsageExtension(0);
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
        /// Always returns true. The size field is set to the marshaled size of the structure. The
        /// policy and EKU lists are sent even when empty, whatever the flags say.
        /// </summary>
        internal bool _Fill(ref VcertInterop.verify_policy_param_t param)
        {
            param.size = Marshal.SizeOf(param);
            param.flag = (uint)_flags;
            param.keyUsage = _keyUsage._Get();
            param.policy_num = _policies.Count;
            param.policies = _policies._Get();
            param.eku_num = _ekus.Count;
            param.extkeyusages = _ekus._Get();
            param.check_time = _checktime;
            param.mycert = IntPtr.Zero;
            return true;
        }
        /// <summary>
        /// Counts are zeroed after freeing, so repeating the call does not free the lists twice.
        /// </summary>
        internal static void _Free(ref VcertInterop.verify_policy_param_t param)
        {
            if (param.policy_num > 0) PolicyCollection._Free(param.policy_num, param.policies);
            param.policy_num = 0;
            param.policies = IntPtr.Zero;
            if (param.eku_num > 0) ExtendedKeyUsageCollection._Free(param.eku_num, param.extkeyusages);
            param.eku_num = 0;
            param.extkeyusages = IntPtr.Zero;
            CertificateId._Free(param.mycert);
        }
    }
}
