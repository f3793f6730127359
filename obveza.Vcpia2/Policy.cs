/*
 * Holds one certificate policy (an OID, organization name, notice number and text) and converts it
 * to and from native policy records. _Set copies a native policy_t into the fields, and _Fill
 * writes them back either as strings into policy_t or as newly allocated ANSI buffers into
 * policy_tt. Equality uses the OID and organization name only, and PolicyCollection relies on this
 * for IndexOf and Remove.
 */
using System;
using System.Runtime.InteropServices;
using obveza.Vcpia2.Interop;


namespace obveza.Vcpia2
{
    /// <summary>
    /// Policy
    /// </summary>
    public class Policy
    {
        private string _oid;
        private string _organizationName;

        /// <summary>
        /// Policy
        /// </summary>
        public Policy()
        {
            _oid = null;                        /* OID of policy */
            _organizationName = null;               /* org name */
            _noticeNumber = 0;                  /* noticNumbers num */
            _text = null;               /* noticeNumbers */
        }

        /// <summary>
        /// Policy
        /// </summary>
        public Policy(Policy policy)
        {
            if (policy == null)
                throw new ArgumentNullException("policy");

            // Copies the field values, so later changes to either policy do not affect the other.
            _oid = policy.Oid;
            _organizationName = policy.OrganizationName;

            _noticeNumber = policy.NoticeNumber;
            _text = policy.Text;
        }

        /// <summary>
        /// Policy
        /// </summary>
        internal Policy(VcertInterop.policy_t pol)
        {
            _Set(pol);
        }

        /// <summary>
        /// Policy
        /// </summary>
        internal Policy(string oid)
        {
            // The OID-only constructor leaves organization name and text null and the notice
            // number zero.
            if (oid == null)
                throw new ArgumentNullException("oid");

            _oid = oid;
        }

        internal void _Set(VcertInterop.policy_t pol)
        {
            _oid = pol.oid;                     /* OID of policy */
            _noticeNumber = pol.not_num;          /* noticNumbers num */
            _organizationName = pol.orgName;                  /* org name */
            _text = pol.text;      /* noticeNumbers */
        }

        internal void _Fill(ref VcertInterop.policy_t pol)
        {
            pol.oid = _oid;                     /* OID of policy */
            pol.not_num = _noticeNumber;          /* noticNumbers num */
            pol.orgName = _organizationName;                  /* org name */
            pol.text = _text;      /* noticeNumbers */
        }

        internal void _Fill(ref VcertInterop.policy_tt pol)
        {
            // Each StringToHGlobalAnsi call allocates unmanaged memory that this method never
            // frees, so whoever fills a policy_tt owns all three buffers; a null field yields
            // IntPtr.Zero.
            pol.oid = Marshal.StringToHGlobalAnsi(_oid);                     /* OID of policy */
            pol.not_num = _noticeNumber;          /* noticNumbers num */
            pol.orgName = Marshal.StringToHGlobalAnsi(_organizationName);                  /* org name */
            pol.text = Marshal.StringToHGlobalAnsi(_text);      /* noticeNumbers */
        }

        public string Oid
        {
            get { return _oid; }
            set { _oid = value; }
        }

        public int NoticeNumber
        {
            get { return _noticeNumber; }
            set { _noticeNumber = value; }
        }

        public virtual string Name => _oid;

        public string OrganizationName
        {
            get { return _organizationName; }
            set { _organizationName = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                Policy pol = obj as Policy;
                if (pol != null)
                {
                    // Notice number and text are ignored, so two policies with the same OID and
                    // organization name but different text compare equal.
                    if (_oid == pol._oid &&
                        _organizationName == pol._organizationName)
                        return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashing only the OID stays consistent with Equals, because equal policies always
            // share an OID; a null OID hashes to 0.
            return _oid == null ? 0 : _oid.GetHashCode();
        }
        private int _noticeNumber;              /* noticeNumbers nume */
        private string _text;           /* noticeNumbers */
    }
}
