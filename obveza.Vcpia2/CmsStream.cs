/*
 * Holds per-operation context objects for CMS stream work: verifying attributes, decrypting,
 * detached signing and verifying, encrypting, message info, detached sign flags, timestamp
 * verification and URL timestamp requests. Each object pairs an internal native handle, hStr, with
 * the options for its operation. Every constructor sets hStr to IntPtr.Zero. Parameter objects are
 * either built fresh with defaults or taken from the caller, and most constructors that take one
 * throw ArgumentNullException on null.
 */
namespace obveza.Vcpia2
{
    using obveza.Vcpia2.Interop;
    using System;

    /// <summary>
    /// Pairs the native handle with a verify-options object that is public and can be changed after
    /// construction.
    /// </summary>
    public class CmsStrAttVerifyCtx
    {
        internal IntPtr hStr;
        public CmsVerifyParameters verifyParam;

        /// <summary>
        /// A fresh CmsVerifyParameters starts with no flags, zero key usages, empty policy and EKU
        /// lists, SignToDelete -1 and a minimum signature count of 0.
        /// </summary>
        public CmsStrAttVerifyCtx()
        {
            this.hStr = IntPtr.Zero;
            this.verifyParam = new CmsVerifyParameters();
        }

        public CmsStrAttVerifyCtx(CmsVerifyParameters verifypar)
        {
            // Rejecting null here means verifyParam is never null right after construction.
            if (verifypar == null)
            {
                throw new ArgumentNullException("verifypar");
            }
            this.hStr = IntPtr.Zero;
            this.verifyParam = verifypar;
        }
    }

    public class CmsStrDecryptCtx
    {
        internal IntPtr hStr;
        public CmsDecryptParameters decryptParam;

        public CmsStrDecryptCtx()
        {
            this.hStr = IntPtr.Zero;
            this.decryptParam = new CmsDecryptParameters();
        }
    }

    /// <summary>
    /// icms may be null, because the default constructor sets it to null and the second constructor
    /// stores inCms without checking it.
    /// </summary>
    public class CmsStrDetSignCtx
    {
        internal IntPtr hStr;
        public CmsSignParameters signParam;
        public byte[] icms;

        public CmsStrDetSignCtx()
        {
            this.hStr = IntPtr.Zero;
            this.icms = null;
            this.signParam = new CmsSignParameters();
        }

        /// <summary>
        /// Only signpar is checked for null; inCms is kept as given.
        /// </summary>
        public CmsStrDetSignCtx(CmsSignParameters signpar, byte[] inCms)
        {
            if (signpar == null)
            {
                throw new ArgumentNullException("signpar");
            }
            this.hStr = IntPtr.Zero;
            this.icms = inCms;
            this.signParam = signpar;
        }
    }

    public class CmsStrDetVerifyCtx
    {
        internal IntPtr hStr;
        public CmsVerifyParameters verifyParam;
        public byte[] icms;

        /// <summary>
        /// The CMS bytes are required here, unlike in the detached sign context, and the array is
        /// kept by reference rather than copied.
        /// </summary>
        public CmsStrDetVerifyCtx(byte[] Icms)
        {
            if (Icms == null)
            {
                throw new ArgumentNullException("Icms");
            }
            this.hStr = IntPtr.Zero;
            this.verifyParam = new CmsVerifyParameters();
            this.icms = Icms;
        }

        /// <summary>
        /// Both arguments are checked before any field is assigned, so a null argument leaves no
        /// half-built object behind.
        /// </summary>
        public CmsStrDetVerifyCtx(byte[] Icms, CmsVerifyParameters verifypar)
        {
            if (Icms == null)
            {
                throw new ArgumentNullException("Icms");
            }
            if (verifypar == null)
            {
                throw new ArgumentNullException("verifypar");
            }
            this.hStr = IntPtr.Zero;
            this.verifyParam = verifypar;
            this.icms = Icms;
        }
    }

    public class CmsStrEncryptCtx
    {
        internal IntPtr hStr;
        public CmsEncryptParameters encryptParam;

        public CmsStrEncryptCtx()
        {
            this.hStr = IntPtr.Zero;
            this.encryptParam = new CmsEncryptParameters();
        }

        /// <summary>
        /// enc_param is checked before it is stored.
        /// </summary>
        public CmsStrEncryptCtx(CmsEncryptParameters enc_param)
        {
            if (enc_param == null)
            {
                throw new ArgumentNullException("enc_param");
            }
            this.encryptParam = enc_param;
            this.hStr = IntPtr.Zero;
        }
    }

    public class CmsStrMsgInfoCtx
    {
        internal IntPtr hStr;
        /// <summary>
        /// Public and starting at 0, so callers set the flag bits directly.
        /// </summary>
        public uint flag;

        public CmsStrMsgInfoCtx()
        {
            this.hStr = IntPtr.Zero;
            this.flag = 0;
        }
    }

    public class CmsStrSignDetachCtx
    {
        internal IntPtr hStr;
        /// <summary>
        /// The flag is internal, so outside this assembly it can only be set through the
        /// constructor.
        /// </summary>
        internal uint flag;

        public CmsStrSignDetachCtx()
        {
            this.hStr = IntPtr.Zero;
            this.flag = 0;
        }

        public CmsStrSignDetachCtx(VcertObject.SignDetachFlags flags)
        {
            this.hStr = IntPtr.Zero;
            // The cast keeps the enum's bit values unchanged, so the stored uint equals the
            // numeric value of the combined SignDetachFlags.
            this.flag = (uint) flags;
        }
    }

    public class CmsStrTspVerifyMemCtx
    {
        internal IntPtr hStr;
        public TspVerifyParameters verifyParam;

        public CmsStrTspVerifyMemCtx()
        {
            this.hStr = IntPtr.Zero;
            this.verifyParam = new TspVerifyParameters();
        }
    }

    public class CmsStrUrlStampMemCtx
    {
        internal IntPtr hStr;
        /// <summary>
        /// The URL is stored as passed, with no null or format check.
        /// </summary>
        internal string _url;
        public TspRequestParameters requestParam;

        public CmsStrUrlStampMemCtx(string url)
        {
            this.hStr = IntPtr.Zero;
            this._url = url;
            this.requestParam = new TspRequestParameters();
        }

        /// <summary>
        /// Both arguments are stored as given; reqParam is not null-checked here.
        /// </summary>
        public CmsStrUrlStampMemCtx(TspRequestParameters reqParam, string url)
        {
            this.hStr = IntPtr.Zero;
            this._url = url;
            this.requestParam = reqParam;
        }
    }
}
