/*
 * Derives every application folder from Root, the parent of the folder holding the entry assembly.
 * For example, an executable at <install>\Bin\app.exe gives Root <install>, so Bin leads back to
 * that executable's folder and the other folders sit beside it or under Cfg. Exchange folders sit
 * under Exg, and IsFileExists joins a folder and a file name before testing for the file.
 */
using System.IO;
using System.Reflection;

namespace beltatra.Cfg.Helpers
{
    public static class Directories
    {
        /// <summary>
        /// Every property here except Data rebuilds its path from Root on each read, while Data is
        /// fixed once, when Common is first initialized.
        /// </summary>
        public static class Common
        {
            public static string Bin
            {
                get
                {
                    return Path.Combine(Root, "Bin");
                }
            }

            public static string Cfg
            {
                get
                {
                    return Path.Combine(Root, "Cfg");
                }
            }

            /// <summary>
            /// Initializing this field reads Cfg and therefore Root, which forces the outer class
            /// to initialize first.
            /// </summary>
            public static readonly string Data = Path.Combine(Cfg, "Data");

            public static string EdSequence
            {
                get
                {
                    return Path.Combine(Cfg, "EdSequence");
                }
            }

            public static string Stg
            { 
                get
                {
                    return Path.Combine(Root, "Stg");
                }
            }

            public static string Xsd
            {
                get
                {
                    return Path.Combine(Root, "Xsd");
                }
            }

            public static string Log 
            { 
                get
                {
                     return Path.Combine(Root, "Log");
                }
            }

            public static string Hlp
            {
                get
                {
                    return Path.Combine(Root, "Hlp");
                }
            }

            public static string Spr
            {
                get
                {
                    return Path.Combine(Root, "Spr");
                }
            }

            public static string Bck
            {
                get
                {
                    return Path.Combine(Root, "Bck");
                }
            }

            public static string Tmp
            {
                get
                {
                    return Path.Combine(Root, "Tmp");
                }
            }

            public static string Exg
            {
                get
                {
                    return Path.Combine(Root, "Exg");
                }
            }
        }

        public static class Exchange
        {
            public static string Snd
            {
                get
                {
                    return Path.Combine(Common.Exg, "snd");
                }
            }

            public static string Rcv
            {
                get
                {
                    return Path.Combine(Common.Exg, "rcv");
                }
            }
        }

        /// <summary>
        /// The setter is private and only this initializer assigns it, so Root stays fixed for the
        /// life of the process.
        /// </summary>
        public static string Root { get; private set; } =
            new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).Parent.FullName;

        /// <summary>
        /// Path.Combine throws on a null argument, while File.Exists returns false rather than
        /// throwing for missing or unreadable paths.
        /// </summary>
        public static bool IsFileExists(string path, string fileName) => File.Exists(Path.Combine(path, fileName));
    }
}
