/*
 * Reports Linux total and available memory in bytes by rereading /proc/meminfo on every property
 * read and scaling the kB figure on the matching line.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace obveza.Tools.RamMonitor.MemoryAccessorStrategy {
    public class MemoryAccessorLinux : IMemoryAccessor {
        public UInt64 Available => GetMemoryInfo(MemoryInfoTypes.MemAvailable);
        public UInt64 Total => GetMemoryInfo(MemoryInfoTypes.MemTotal);

        private UInt64 GetMemoryInfo(MemoryInfoTypes type) {
            var targetAttribute = string.Empty;
            switch (type) {
                case MemoryInfoTypes.MemTotal:
                    targetAttribute = "MemTotal";
                    break;

                case MemoryInfoTypes.MemAvailable:
                    targetAttribute = "MemAvailable";
                    break;
            }

            var lines = File.ReadAllLines("/proc/meminfo");
            // Anchored at the line start and followed by the colon, so "MemTotal:   16318480 kB"
            // captures 16318480 and returns 16,710,123,520 bytes.
            var regex = new Regex("^" + targetAttribute + ":\\s+(\\d+)", RegexOptions.Compiled);
            foreach (var line in lines) {
                var match = regex.Match(line);
                if (match.Groups[1].Success) {
                    if (!UInt64.TryParse(match.Groups[1].Value, out UInt64 value)) {
                        return 0;
                    }

                    return value * 1024;
                }
            }

            // Zero is also returned when no line matches, such as on a kernel that does not report
            // MemAvailable.
            return 0;
        }

        private enum MemoryInfoTypes {
            MemTotal,
            MemAvailable
        }
    }
}
