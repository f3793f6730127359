/*
 * Appends system facts to a StreamWriter the caller supplies, one section per public method. The
 * class never flushes or closes that writer, so the caller owns it. Most sections begin with a
 * blank line, but GetWoW64 writes none and so joins whichever section was written just before it.
 * Values that Linux exposes only through /proc are read by the two private helpers, which give an
 * empty string instead of throwing when the file is absent.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using obveza.Tools;
using Res = beltatra.Common.UI.Properties.Resources;

namespace beltatra.Common.UI
{
    /// <summary>
    /// Writes the system information of the About box's report on Linux: the program, the runtime,
    /// the system, the memory and the running process, one "name: value" line each.
    /// </summary>
    public class LinuxSystemInformation
    {
        private readonly StreamWriter _writer;

        public LinuxSystemInformation(StreamWriter writer)
        {
            _writer = writer;
        }

        public void GetCommonInfo()
        {
            _writer.WriteLine(Res.aboutSystemInfo);
            _writer.WriteLine(beltatraRes.Product);
            _writer.WriteLine(Res.aboutSoftwareVersionARM, Application.ProductVersion);
            // Local time when the report is written, day first with a 24-hour clock.
            _writer.WriteLine("Date: {0:dd.MM.yyyy HH:mm:ss}", DateTime.Now);
            _writer.WriteLine("Machine: {0}", Environment.MachineName);
            _writer.WriteLine("User: {0}", Environment.UserName);
        }

        public void GetFrameworkInfo()
        {
            _writer.WriteLine();
            _writer.WriteLine(Res.aboutSoftwareVersionCLR, Environment.Version);
            _writer.WriteLine("Mono: {0}", ComputerInformation.PlatformVersion);
            _writer.WriteLine(Res.aboutFrameworkDirsCaption);
            _writer.WriteLine(Res.aboutCLRDirectory, RuntimeEnvironment.GetRuntimeDirectory());
        }

        public void GetSystemInfo()
        {
            _writer.WriteLine();
            _writer.WriteLine("OS: {0}", ComputerInformation.OsVersion);
            // Only the first line of /proc/version is kept; an absent file gives an empty value.
            _writer.WriteLine("Kernel: {0}", ReadFirstLine("/proc/version"));
            _writer.WriteLine("Processors: {0}", Environment.ProcessorCount);
            // cpuinfo repeats a "model name" line for each logical processor, and only the first
            // one found is written.
            _writer.WriteLine("CPU: {0}", ProcValue("/proc/cpuinfo", "model name"));
        }

        public void GetWoW64()
        {
            // No blank line comes first, so these two lines extend the section written before
            // them.
            _writer.WriteLine("64-bit OS: {0}", Environment.Is64BitOperatingSystem);
            _writer.WriteLine("64-bit process: {0}", Environment.Is64BitProcess);
        }

        public void GetMemoryStatus()
        {
            _writer.WriteLine();
            // meminfo values keep their unit: the line "MemTotal:  16318480 kB" gives "16318480
            // kB". A name the file lacks is written with an empty value.
            foreach (var name in new[] { "MemTotal", "MemFree", "MemAvailable", "SwapTotal", "SwapFree" })
                _writer.WriteLine("{0}: {1}", name, ProcValue("/proc/meminfo", name));
        }

        public void GetProcessInfo()
        {
            var process = Process.GetCurrentProcess();
            _writer.WriteLine();
            _writer.WriteLine("Process: {0} ({1})", process.ProcessName, process.Id);
            _writer.WriteLine("Started: {0:dd.MM.yyyy HH:mm:ss}", process.StartTime);
            _writer.WriteLine("Working set: {0} bytes", process.WorkingSet64);
            _writer.WriteLine("Threads: {0}", process.Threads.Count);
            _writer.WriteLine("Command line: {0}", Environment.CommandLine);
        }

        private static string ReadFirstLine(string path)
        {
            return File.Exists(path) ? File.ReadLines(path).FirstOrDefault() : string.Empty;
        }

        /// <summary>
        /// The value of the first "name: value" line of a /proc file with that name, or empty.
        /// </summary>
        private static string ProcValue(string path, string name)
        {
            if (!File.Exists(path))
                return string.Empty;
            // The key is the text before the first colon, trimmed and compared case-sensitively,
            // so "model name\t: X" matches "model name". A line without a colon is its own whole
            // key.
            var line = File.ReadLines(path).FirstOrDefault(l => l.Split(':')[0].Trim() == name);
            // Everything after the first colon, trimmed; any later colons stay in the value.
            return line == null ? string.Empty : line.Substring(line.IndexOf(':') + 1).Trim();
        }
    }
}
