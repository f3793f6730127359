/*
 * Finds out once per process whether a package named "spki" is installed, and whether its
 * description marks it as an export build. It asks rpm first and apt-cache second through
 * /bin/bash. The result is kept in a lazily created singleton. A description counts only if it
 * contains one of two product words, compared in lower case.
 */
using System.Diagnostics;
using System.Linq;

namespace obveza.Sign
{
    public class SignatureInfo
    {
        private const string RUSSIAN_NAME = "сигнатура";
        private const string ENGLIGH_NAME = "signatura";
        private static readonly object _syncRoot = new object();
        private static SignatureInfo _instance;
        private static readonly string[] _exportSigns = new string[] { "(E)", "(Е)" };

        private readonly bool _isExist;
        private readonly bool _isExportVersion;

        public static bool IsExportVersion => GetInstance()._isExportVersion;
        public static bool IsExist => GetInstance()._isExist;

        public static SignatureInfo GetInstance()
        {
            // Double-checked locking: the outer check skips the lock once the instance exists. If
            // the constructor throws, _instance stays null and the next call tries again.
            if (_instance == null)
            {
                lock (_syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new SignatureInfo();
                    }
                }
            }
            return _instance;
        }

        private SignatureInfo()
        {
            _isExist = false;
            string description = GetSignatureDescription();
            // IsExist becomes true for any accepted description. IsExportVersion additionally
            // needs one of the _exportSigns markers, matched case-sensitively.
            if (!string.IsNullOrWhiteSpace(description))
            {
                _isExist = true;
                foreach (var expotSign in _exportSigns)
                {
                    if (description.Contains(expotSign))
                    {
                        _isExportVersion = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A result from rpm wins. apt-cache is asked only when rpm's output is empty or fails the
        /// word check. The method returns null when neither source qualifies.
        /// </summary>
        private string GetSignatureDescription()
        {
            // RPM
            string description = GetLinuxSignatureDescription("rpm -q --qf \"%{Description}\" spki");
            if (!string.IsNullOrWhiteSpace(description))
            {
                return description;
            }

            // Debian
            string description2 = GetLinuxSignatureDescription("apt-cache show spki |grep Description:");
            if (!string.IsNullOrWhiteSpace(description2))
            {
                return description2;
            }

            return null;
        }

        private string GetLinuxSignatureDescription(string command)
        {
            string result = ExecuteLinuxCommand(command);
            if (!CheckSignatureDescription(result))
            {
                return null;
            }
            return result;
        }

        private string ExecuteLinuxCommand(string command)
        {
            using (Process process = new Process())
            {
                // The command runs through bash -c, so pipes such as "| grep" work. Process.Start
                // throws if /bin/bash cannot be started.
                process.StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    Arguments = "-c \"" + command + "\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                process.Start();
                // Standard output is read to the end before WaitForExit, so a full output pipe
                // cannot block the child while this side waits.
                string result = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return result;
            }
        }

        private bool CheckSignatureDescription(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            // Matches if either word appears anywhere in the lower-cased text, for example inside
            // a longer line such as "Description: ... signatura ...".
            return text.ToLower().Contains(RUSSIAN_NAME) || text.ToLower().Contains(ENGLIGH_NAME);
        }
    }
}
