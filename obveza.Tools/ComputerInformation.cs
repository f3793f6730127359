/*
 * Collects host facts for log lines and version strings: the OS description, RAM from
 * /proc/meminfo, sizes of fixed drives, free space on the drive holding a path, and the
 * application and runtime versions. The static constructor runs once and fixes PlatformVersion and
 * FullSoftwareVersion. OsVersion, PhysicalMemorySpace and HardMemorySpace are recomputed on every
 * read. The probes that can fail catch the exception and fall back to a resource message or to
 * another source, so the log helpers return text instead of throwing. GetShortOsInfo prefers
 * /etc/os-release and otherwise builds a short name from Environment.OSVersion.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using obveza.Tools.Properties;

namespace obveza.Tools
{
    public static class ComputerInformation
    {
        /// <summary>
        /// Needs at least one dot-separated group, so "7" gives no match, while "1.2.3 (build)"
        /// yields "1.2.3". Both GetShortOsInfo and GetMonoVersion use this shared instance.
        /// </summary>
        private const string VERSION_REGEX = @"\d+(\.\d+)+";
        private static readonly Regex VersionRegex = new Regex(VERSION_REGEX, RegexOptions.Compiled);

        public static string OsVersion => getOsVersion();

        public static string FullSoftwareVersion { get; }

        static ComputerInformation()
        {
            PlatformVersion = GetMonoVersion();
            string fullSoftwareVersion = GetSoftwareVersion() + "-" + GetShortOsInfo();
            FullSoftwareVersion = fullSoftwareVersion.Length <= 25 ?
                fullSoftwareVersion : fullSoftwareVersion.Substring(0, 25);
        }

        public static string PhysicalMemorySpace => getPhysicalMemorySpace();

        public static string HardMemorySpace => getHardMemorySpace();

        public static string PlatformVersion { get; }
        /// <summary>
        /// Функция возвращает свободное место на диске
        /// </summary>
        public static long GetAvailableSpace(string path)
        {
            // GetFullPath resolves a relative path against the current directory, so GetPathRoot
            // can return the drive or mount root that DriveInfo needs. AvailableFreeSpace is the
            // number of bytes usable by the current user.
            var rootpath = System.IO.Path.GetFullPath(path);
            var pathroot = System.IO.Path.GetPathRoot(rootpath);
            var d = new DriveInfo(pathroot);
            return d.AvailableFreeSpace;
        }

        /// <summary>
        /// Метод возвращает версию используемого ПО 
        /// </summary>
        public static string GetSoftwareVersion()
        {
            try
            {
                return System.Windows.Forms.Application.ProductVersion;
            }
            catch
            {
                // Used when Windows Forms cannot supply ProductVersion. If there is no entry
                // assembly, the interpolation yields an empty string.
                return $"{Assembly.GetEntryAssembly()?.GetName().Version}";
            }
        }

        /// <summary>
        /// Метод возвращает строку с информацией об ОС компьютера отформатированную для вывода в лог
        /// </summary>
        public static string GetPCInfoForLog()
        {
            return string.Format(Resource.beltatraPCInfo, OsVersion);
        }

        /// <summary>
        /// Метод возвращает строку с информацией об объеме памяти ОС компьютера, отформатированную для вывода в лог
        /// </summary>
        public static string GetRamInfoForLog()
        {
            return string.Format(Resource.beltatraRamInfo, PhysicalMemorySpace);
        }

        /// <summary>
        /// Метод возвращает строку с информацией о свободном и ОБЩЕМ объеме диска
        /// </summary>
        public static string GetHDDInfoForLog()
        {
            return string.Format(Resource.beltatraHddInfo, HardMemorySpace);
        }

        private static string getHardMemorySpace()
        {
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                foreach (DriveInfo d in allDrives)
                {
                    if (d.DriveType == DriveType.Fixed)
                    {
                        // 1073741824 is 2^30, so sizes are whole gibibytes truncated by integer
                        // division: 500107862016 bytes gives 465. Each fixed drive appends one
                        // formatted entry, and other drive types are ignored.
                        sb.Append(string.Format(Resource.beltatraHardDiscInformation, d.Name, Convert.ToString(d.TotalSize / 1073741824), Convert.ToString(d.TotalFreeSpace / 1073741824)));
                    }
                }
                // TrimEnd removes trailing whitespace from the joined entries. Any failure while
                // enumerating drives returns the resource message instead.
                return sb.ToString().TrimEnd();
            }
            catch
            {
                return Resource.beltatraUnableDetermineHardMemory;
            }
        }

        private static string getPhysicalMemorySpace()
        {
            try
            {
                string txt = "";
                // A missing or unreadable file throws here, and the catch returns the resource
                // message.
                string[] lines = File.ReadAllLines("/proc/meminfo");
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^MemTotal:\s+(\d+)");
                foreach (string line in lines)
                {
                    System.Text.RegularExpressions.Match m = r.Match(line);
                    // The loop keeps the last MemTotal line that matches. If none matches, txt
                    // stays empty, long.Parse throws, and the catch handles it.
                    if (m.Groups[1].Success)
                    {
                        txt = m.Groups[1].Value;
                    }
                }
                // MemTotal is given in kibibytes, so dividing by 1048576 gives gibibytes: 8048576
                // becomes 7.6757..., which "#.##" prints as 7.68.
                decimal i = (decimal)long.Parse(txt) / Convert.ToDecimal(1048576);
                return i.ToString("#.##");
            }
            catch
            {
                return Resource.beltatraUnableDeterminePhysicalMemory;
            }
        }

        #region OS
        private static string getOsVersion()
        {
            try
            {
                return Environment.OSVersion.VersionString;
            }
            catch
            {
                // Returned as is when the OS version string cannot be read.
                return "granat-arms";
            }
        }

        public static string GetShortOsInfo()
        {
            string osVersion = string.Empty;
            string osName = string.Empty;

            try
            {
                // Reads key=value lines. A line starting with NAME contributes the first three
                // characters of its unquoted value in title case, so NAME="example linux" gives
                // "Exa". VERSION_ID keeps only major.minor.
                foreach (string line in File.ReadLines(@"/etc/os-release"))
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        if (line.StartsWith("NAME"))
                        {
                            var tmpName = line.Split('=')[1].Trim('\"');
                            osName = tmpName.Length <= 3 ? tmpName : tmpName.Substring(0, 3);
                            osName = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(osName.ToLower());
                        }

                        if (line.StartsWith("VERSION_ID"))
                        {
                            // VERSION_ID="22.04" gives "22.4", because Version parses 04 as 4. A
                            // value without a dot gives an empty match, and new Version("")
                            // throws. The catch then clears both parts, including a name already
                            // read, so the fallback below is used.
                            var parseVersion = new Version(VersionRegex.Match(line).Value);
                            osVersion = $"{parseVersion.Major}.{parseVersion.Minor}";
                        }
                    }
                }
            }
            catch
            {
                osVersion = string.Empty;
                osName = string.Empty;
            }

            if (!String.IsNullOrEmpty(osVersion) && !String.IsNullOrEmpty(osName))
                return osName + "-" + osVersion;

            // The fallback takes the first three characters of the platform enum name and the
            // Environment.OSVersion major.minor. For example, Unix gives "Uni" and Win32NT gives
            // "Win".
            osVersion = $"{Environment.OSVersion.Version.Major}.{Environment.OSVersion.Version.Minor}";
            osName = (Environment.OSVersion.Platform.ToString().Length <= 3) ?
                $"{Environment.OSVersion.Platform}" :
                $"{Environment.OSVersion.Platform}".Substring(0, 3);
            return osName + "-" + osVersion;
        }
        #endregion 

        #region .Net Framework
        private static string GetMonoVersion()
        {
            // Type.GetType returns null when the Mono.Runtime type is absent, so other runtimes
            // get an empty PlatformVersion. When it is present, the non-public static
            // GetDisplayName is invoked by reflection and only its dotted version number is kept.
            Type t = Type.GetType("Mono.Runtime");
            if (t == null)
                return string.Empty;

            string displayName = t.GetMethod("GetDisplayName", BindingFlags.NonPublic | BindingFlags.Static)
                ?.Invoke(null, null)?.ToString();
            if (!string.IsNullOrWhiteSpace(displayName))
                return VersionRegex.Match(displayName).Value;

            return string.Empty;
        }
        #endregion

        public static bool IsEnoughSpace(string filename, long streamLength)
        {
            // The comparison is strictly greater, so with exactly streamLength bytes free the
            // answer is false.
            return ComputerInformation.GetAvailableSpace(filename) > streamLength;
        }
    }
}
