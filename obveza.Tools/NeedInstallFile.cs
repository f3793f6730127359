/*
 * Manages a marker file whose presence signals that primary configuration is needed. The file's
 * text stores a language code. Existence is checked once and cached.
 */
using System;
using System.IO;

namespace obveza.Tools
{
    public class NeedInstallFile
    {
        internal const string NEED_PRIMARY_CONFIGURATION_FILENAME = ".needPrimaryConfiguration";
        public const string INSTALLATION_FOLDERNAME = "Installation";
        /// <summary>
        /// Null until the first Exists read. CreateFile sets it to true.
        /// </summary>
        private bool? _fileExists;

        public String Filename { get; }

        public bool Exists
        {
            get
            {
                if (!_fileExists.HasValue)
                    _fileExists = File.Exists(Filename);
                return _fileExists.Value;
            }
        }

        public NeedInstallFile(String binaryDir)
        {
            // For a binaryDir of "/opt/app/bin", the file is
            // "/opt/app/Cfg/Installation/.needPrimaryConfiguration".
            Filename = Path.Combine(Directory.GetParent(binaryDir).FullName, "Cfg", INSTALLATION_FOLDERNAME, NEED_PRIMARY_CONFIGURATION_FILENAME);
        }

        public void CreateFile(String language)
        {
            if (Exists)
                File.Delete(Filename);
            // The Installation folder must already exist. WriteAllText does not create
            // directories.
            File.WriteAllText(Filename, language);
            _fileExists = true;
        }

        public String ReadLanguage()
        {
            if (Exists)
                return File.ReadAllText(Filename).TrimEnd('\n', '\r', ' ');
            else
                return String.Empty;
        }

        public void DeleteNeedInstallFile()
        {
            if (Exists)
                File.Delete(Filename);
        }
    }
}
