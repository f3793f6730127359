/*
 * Implements the signing proxy on top of a VcertObject. InitCore builds and initialises that
 * object under a lock shared by all instances, picks a profile (interactively for visual
 * applications), loads the single valid private user certificate and starts a timer that empties
 * the encryption-parameter cache. Sign, Check, Encode and Decode each refuse to run until vo is
 * set and _inited is true, then call the matching CMS block operation and rewrap VcertException as
 * SignatureProxyException. Encryption parameters are built per OID from matching certificates,
 * cached, and rebuilt once when encryption fails with one particular error code. Done stops the
 * timer and uninitialises vo.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Mono.Unix.Native;

using obveza.Vcpia2;

using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace obveza.Sign
{
    public class SignProxy : ASignProxy
    {
        /// <summary>
        /// Number of times Encode discards the cached parameters for an OID and retries after the
        /// retryable encryption error; with 1, a call makes at most two attempts.
        /// </summary>
        private const int OID_CACHE_RELOAD_ATTEMPS = 1;
        /// <summary>
        /// Sign and verify parameters are static and default-constructed, so every instance uses
        /// the same settings.
        /// </summary>
        private static readonly CmsSignParameters _signParameters = new CmsSignParameters();
        private static readonly CmsVerifyParameters _verifyParameters = new CmsVerifyParameters();
        /// <summary>
        /// Per-OID encryption parameters built by GetEncryptParameters; a concurrent dictionary
        /// because the timer callback clears it on a thread-pool thread while Encode may be reading
        /// it.
        /// </summary>
        private readonly ConcurrentDictionary<string, CmsEncryptParameters> _encryptParamsCache =
            new ConcurrentDictionary<string, CmsEncryptParameters>();
        private readonly CmsDecryptParameters _cmsDp = new CmsDecryptParameters();
        /// <summary>
        /// Used both as the timer's first delay and as its interval, so a cached receiver list
        /// lives no longer than about ten minutes.
        /// </summary>
        private static readonly TimeSpan _encryptParamsCacheTimerPeriod = new TimeSpan(0, 10, 0);
        private System.Threading.Timer _encryptParamsCacheTimer = null;
        private VcertObject vo;
        /// <summary>
        /// Static, so initialisation and Done are serialised across every SignProxy instance, not
        /// just this one.
        /// </summary>
        private static readonly object _signatureLock = new object();

        /// <summary>
        /// Fixed at 32 and independent of whether the proxy is initialised.
        /// </summary>
        public override int HashLength
        {
            get
            {
                return 32;
            }
        }

        public override void Init(bool pkcs7)
        {
            InitCore(false);
        }

        /// <summary>
        /// A null or empty profile becomes "My", which InitCore handles separately from other
        /// profile names.
        /// </summary>
        public override void Init(string profile, bool pkcs7)
        {
            if (string.IsNullOrEmpty(profile))
                InitCore(false, "My");
            else
                InitCore(false, profile);
        }

        public override void InitWithPin(bool pkcs7)
        {
            InitCore(true);
        }

        /// <summary>
        /// Console start-up skips the visual flag and profile selection, so InitCore calls
        /// vo.Initialize with no flags and no profile.
        /// </summary>
        public override void InitForConsole()
        {
            InitCore(false, visualApplication: false);
        }

        /// <summary>
        /// vo is created and minimally initialised once and then reused; each call re-runs
        /// Initialize and certificate loading. A VcertException from these steps surfaces as
        /// SignatureProxyException, while SignatureProxyException from CheckProfile or
        /// FillMyCertificate passes through unchanged.
        /// </summary>
        private void InitCore(bool askpin, string profile = null, bool visualApplication = true)
        {
            lock (_signatureLock)
            {
                try
                {
                    if (vo == null)
                    {
                        vo = new VcertObject();
                        vo.InitMinimal();
                    }

                    VcertObject.InitializeFlags flags = 0;
                    if (visualApplication)
                    {
                        flags |= VcertObject.InitializeFlags.INITIALIZE_VISUAL_APPL;
                        // Only visual applications consult the registry profile list, which may
                        // replace the requested profile or show a chooser dialog.
                        profile = CheckProfile(profile);
                    }

                    // No profile uses the default initialisation, "My" initialises that profile
                    // with the caller's flags, and any other name goes through InitWithProfile
                    // with the read-only flag added.
                    if (profile == null)
                        _inited = vo.Initialize(flags);
                    else if (profile == "My")
                        _inited = vo.Initialize(profile, flags);
                    else
                        InitWithProfile(profile, askpin, flags | VcertObject.InitializeFlags.INITIALIZE_READONLY);

                    // Throws unless exactly one valid private certificate is found; on success
                    // userCertInfo holds that certificate.
                    FillMyCertificate();

                    // A new timer is created on every InitCore call. It fires
                    // ClearEncryptParametersCache after ten minutes and every ten minutes
                    // thereafter.
                    _encryptParamsCacheTimer = new System.Threading.Timer(ClearEncryptParametersCache, null,
                        _encryptParamsCacheTimerPeriod, _encryptParamsCacheTimerPeriod);
                }
                catch (VcertException e)
                {
                    throw new SignatureProxyException(e);
                }
            }
        }

        /// <summary>
        /// If askpin is set and the PIN dialog is confirmed, this opens the profile's local stores
        /// under the user's home directory with the entered PIN. If askpin is false or the dialog
        /// is cancelled, it initialises by profile name instead.
        /// </summary>
        private void InitWithProfile(string profile, bool askpin, VcertObject.InitializeFlags initFlags)
        {
            if (askpin)
            {
                var enterpin = new EnterPin();
                if (enterpin.ShowDialog() == DialogResult.OK)
                {
                    // Example: home /home/user and profile A give vpath /home/user/.Validata/A; a
                    // null home directory leaves the relative path .Validata/A.
                    string vpath = Path.Combine(Syscall.getpwuid(Syscall.getuid()).pw_dir ?? string.Empty, ".Validata", profile);
                    string pse = "pse://signed/" + Path.Combine(vpath, "local.pse");
                    string gdbm = "file://" + Path.Combine(vpath, "local.gdbm");
                    string base64p12 = string.Empty;
                    string base64p12pin = enterpin.Pin;
                    _inited = vo.Initialize(pse, gdbm, base64p12, base64p12pin, initFlags);

                    return;
                }
            }

            _inited = vo.Initialize(profile, initFlags);
        }

        /// <summary>
        /// Enumerates registry profiles by increasing index until the library throws the error code
        /// that ends the loop; any other VcertException propagates. A requested profile that is in
        /// the list is returned unchanged. Otherwise a single listed profile is taken
        /// automatically, and several or none open a chooser dialog; cancelling it throws the
        /// not-initialised exception.
        /// </summary>
        private string CheckProfile(string profile)
        {
            var profiles = new List<string>();
            uint i = 0;
            string ProfileName = null, krStorePath = null, base64p12 = null, base64p12pin = null;
            try
            {
                for (; ; i++)
                {
                    vo.QueryRegistryProfileEx(out ProfileName, out krStorePath, out base64p12, out base64p12pin, i);
                    // Only the name is kept; the other outputs are discarded.
                    profiles.Add(ProfileName);
                }
            }
            catch (VcertException e) when (e.Error == 0xE0D5001A)
            { }


            // Example: with profiles [A, B], a request for C opens the dialog; with profiles [A],
            // a request for C silently returns A.
            if (profile == null || !(profiles.Contains(profile)))
            {
                if (profiles.Count == 1)
                    profile = profiles[0];
                else
                {
                    var cp = new ChooseProfile(profiles);
                    if (cp.ShowDialog() == DialogResult.OK)
                        profile = cp.SelectedProfile;
                    else
                        throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);
                }
            }

            return profile;
        }

        private void FillMyCertificate()
        {
            // More than one match is rejected rather than picking one.
            var fp = new FindParameters() { Flags = FindParameters.FindFlags.FIND_ALL_VALID_PRIVATE };
            var col = vo.FindCertificates(fp);
            
            if (col.Count > 1)
                throw new SignatureProxyException(Properties.Resource.obvezaSignCertificateDuplicationException);

            // An empty result means no valid private certificate exists, so initialisation fails.
            if (col.Count == 0)
                throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);
            userCertInfo = new CertInfo(col[0]);
        }

        /// <summary>
        /// Disposes the cache timer before taking the lock, then uninitialises and drops vo. Every
        /// later operation fails the vo == null check until InitCore runs again.
        /// </summary>
        public override void Done()
        {
            _encryptParamsCacheTimer?.Dispose();

            lock (_signatureLock)
            {
                try
                {
                    if (vo != null)
                    {
                        vo.UnInitialize();
                        vo = null;
                    }
                }
                catch (VcertException e)
                {
                    throw new SignatureProxyException(e);
                }
            }
        }

        /// <summary>
        /// Returns how many certificates match oid as an extended key usage, without the
        /// initialisation checks or exception wrapping used by the other operations.
        /// </summary>
        public override int findCert(string oid)
        {
            FindParameters fp = new FindParameters();
            ExtendedKeyUsageCollection EKUs = new ExtendedKeyUsageCollection();
            EKUs.Add(oid);
            fp.Template.ExtendedKeyUsage = EKUs;
            return vo.FindCertificates(fp).Count;
        }

        /// <summary>
        /// Produces a detached signature for in-memory data using the shared sign parameters; null
        /// or empty data raises an ArgumentNullException, which is not wrapped.
        /// </summary>
        public override void Sign(byte[] data, out byte[] sign)
        {
            try
            {
                if (vo == null || !Inited)
                    throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);

                if (data == null || data.Length == 0) throw new ArgumentNullException("data");

                sign = vo.CmsBlkDetSignMem(_signParameters, data, null);
            }
            catch (VcertException e)
            {
                throw new SignatureProxyException(e);
            }
        }

        /// <summary>
        /// The library reads data_filename and writes the detached signature to sign_filename; both
        /// names must be non-empty.
        /// </summary>
        public override void Sign(string data_filename, string sign_filename)
        {
            try
            {
                if (vo == null || !Inited)
                    throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);

                if (data_filename == null || data_filename.Length == 0) throw new ArgumentNullException("data_filename");
                if (sign_filename == null || sign_filename.Length == 0) throw new ArgumentNullException("sign_filename");

                vo.CmsBlkDetSignFile(_signParameters, data_filename, null, sign_filename);
            }
            catch (VcertException e)
            {
                throw new SignatureProxyException(e);
            }
        }

        /// <summary>
        /// Verifies a detached signature held in memory. info comes from the first verify result
        /// when there is one; verifyResult then throws unless exactly one signature verified
        /// successfully. Empty data is rejected, but an empty sign array is passed on to the
        /// library.
        /// </summary>
        public override void Check(byte[] data, byte[] sign, out CertInfo info)
        {
            info = null;

            try
            {
                if (vo == null || !Inited)
                    throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);

                if (data == null || data.Length == 0) throw new ArgumentNullException("data");
                if (sign == null) throw new ArgumentNullException("sign");

                byte[] result = null;
                VerifyResultCollection vrc = null;
                // The recovered content in result is not used; only the success flag and the
                // per-signer results matter here.
                bool r = vo.CmsBlkDetVerifyMem(_verifyParameters, data, sign, out result, out vrc);

                if (vrc != null && vrc.Count > 0)
                    info = new CertInfo(vrc[0].SignerCertificate);

                verifyResult(r, vrc);
            }
            catch (VcertException e)
            {
                throw new SignatureProxyException(e);
            }
        }

        /// <summary>
        /// Same checks as the byte-array Check, with both inputs read from files.
        /// </summary>
        public override void Check(string data_filename, string sign_filename, out CertInfo info)
        {
            info = null;

            try
            {
                if (vo == null || !Inited)
                    throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);

                if (data_filename == null || data_filename.Length == 0) throw new ArgumentNullException("data_filename");
                if (sign_filename == null || sign_filename.Length == 0) throw new ArgumentNullException("sign_filename");

                VerifyResultCollection vrc;
                bool r = vo.CmsBlkDetVerifyFile(_verifyParameters, data_filename, sign_filename, null, out vrc);

                if (vrc != null && vrc.Count > 0)
                    info = new CertInfo(vrc[0].SignerCertificate);

                verifyResult(r, vrc);
            }
            catch (VcertException e)
            {
                throw new SignatureProxyException(e);
            }
        }

        /// <summary>
        /// Checks run in order: no results gives the generic verification error, and two or more
        /// give the duplicate-signature error. Only a single result with a false flag builds the
        /// exception from that result; one result with a true flag returns normally.
        /// </summary>
        private void verifyResult(bool result, VerifyResultCollection vrc)
        {
            if (vrc == null || vrc.Count == 0)
                throw new SignatureProxyException(Properties.Resource.obvezaSignVerifyErrorException);
            if (vrc.Count > 1)
                throw new SignatureProxyException(Properties.Resource.obvezaSignDigitalSignatureDuplicationException);

            if (!result)
                throw new SignatureProxyException(vrc[0]);
        }

        /// <summary>
        /// Uses the Oid property, which must be set: a null key makes the cache's TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public override byte[] Encode(byte[] data)
        {
            return Encode(data, Oid);
        }

        /// <summary>
        /// Retry trace: tryCounter starts at 1. A first failure with the retryable code removes the
        /// OID's cached parameters, lowers the counter to 0 and loops, giving the rebuilt
        /// parameters one more attempt. A second such failure fails the filter and is wrapped like
        /// any other VcertException.
        /// </summary>
        public override byte[] Encode(byte[] data, string oid)
        {
            int tryCounter = OID_CACHE_RELOAD_ATTEMPS;
            while (true)
            {
                try
                {
                    if (vo == null || !Inited)
                        throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);
                    if (data == null || data.Length == 0)
                        throw new ArgumentNullException("data");
                    // GetEncryptParameters runs inside the try, so errors from its certificate
                    // search follow the same retry and wrapping rules.
                    return vo.CmsBlkEncryptMem(GetEncryptParameters(oid), data);
                }
                catch (VcertException e) when (tryCounter != 0 && e.Error == 0xE070004C)
                {
                    DeleteEncryptParameters(oid);
                    tryCounter--;
                }
                catch (VcertException e)
                {
                    throw new SignatureProxyException(e);
                }
            }
        }

        /// <summary>
        /// Same default-OID rule as the byte-array Encode.
        /// </summary>
        public override void Encode(string data_filename, string encoded_filename)
        {
            Encode(data_filename, encoded_filename, Oid);
        }

        /// <summary>
        /// Uses the same single-retry logic; return leaves the loop after a successful write to
        /// encoded_filename.
        /// </summary>
        public override void Encode(string data_filename, string encoded_filename, string oid)
        {
            int tryCounter = OID_CACHE_RELOAD_ATTEMPS;
            while (true)
            {
                try
                {
                    if (vo == null || !Inited)
                        throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);
                    if (data_filename == null || data_filename.Length == 0) throw new ArgumentNullException("data_filename");
                    if (encoded_filename == null || encoded_filename.Length == 0) throw new ArgumentNullException("encoded_filename");

                    vo.CmsBlkEncryptFile(GetEncryptParameters(oid), data_filename, encoded_filename);
                    return;
                }
                catch (VcertException e) when (tryCounter != 0 && e.Error == 0xE070004C)
                {
                    DeleteEncryptParameters(oid);
                    tryCounter--;
                }
                catch (VcertException e)
                {
                    throw new SignatureProxyException(e);
                }
            }
        }

        /// <summary>
        /// The removal may find nothing, for example when the timer has already cleared the cache;
        /// the removed value is discarded.
        /// </summary>
        private void DeleteEncryptParameters(string oid)
        {
            CmsEncryptParameters oidCopy;
            _encryptParamsCache.TryRemove(oid, out oidCopy);
        }

        /// <summary>
        /// The state argument is ignored. Every OID entry is dropped, so the next Encode rebuilds
        /// its receivers.
        /// </summary>
        private void ClearEncryptParametersCache(object _)
        {
            _encryptParamsCache.Clear();
        }

        /// <summary>
        /// On a cache miss, searches certificates whose extended key usage includes oid and adds as
        /// receivers only those that are both time-valid and private-time-valid, each as a new
        /// Certificate carrying just its KeyIdentifier. The result is cached with TryAdd; if
        /// another thread stored an entry first, this call still returns its own freshly built
        /// parameters.
        /// </summary>
        private CmsEncryptParameters GetEncryptParameters(string oid)
        {
            CmsEncryptParameters encryptParameters;

            if (!_encryptParamsCache.TryGetValue(oid, out encryptParameters))
            {
                FindParameters fp = new FindParameters();
                fp.Template.ExtendedKeyUsage.Add(oid);
                var col = vo.FindCertificates(fp);

                // Flags are set once here, so every receiver list for this OID shares the same
                // output encoding.
                encryptParameters = new CmsEncryptParameters() { Flags = CmsEncryptParameters.CmsEncryptFlags.CMS_ENCODING_BASE64 | CmsEncryptParameters.CmsEncryptFlags.CMS_ENCODING_DER };
                foreach (Certificate cert in col)
                {
                    if (cert.IsTimeValid && cert.IsTimeValidPrivate)
                        encryptParameters.AddReceiver(new Certificate() { KeyIdentifier = cert.KeyIdentifier });
                }

                _encryptParamsCache.TryAdd(oid, encryptParameters);
            }

            return encryptParameters;
        }

        /// <summary>
        /// Decrypts in memory with the decrypt parameters shared by all calls on this instance.
        /// </summary>
        public override byte[] Decode(byte[] data)
        {
            try
            {
                if (vo == null || !Inited)
                    throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);

                if (data == null || data.Length == 0) throw new ArgumentNullException("data");
                return vo.CmsBlkDecryptMem(_cmsDp, data);
            }
            catch (VcertException e)
            {
                throw new SignatureProxyException(e);
            }
        }

        /// <summary>
        /// The encrypted input comes first and the plaintext output second, in the same order as
        /// the CmsBlkDecryptFile call below.
        /// </summary>
        public override void Decode(string encoded_filename, string data_filename)
        {
            try
            {
                if (vo == null || !Inited)
                    throw new SignatureProxyException(Properties.Resource.obvezaSignCryptoSystemNotInitializedException);

                if (data_filename == null || data_filename.Length == 0) throw new ArgumentNullException("data_filename");
                if (encoded_filename == null || encoded_filename.Length == 0) throw new ArgumentNullException("encoded_filename");

                vo.CmsBlkDecryptFile(_cmsDp, encoded_filename, data_filename);
            }
            catch (VcertException e)
            {
                throw new SignatureProxyException(e);
            }
        }
    }
}
