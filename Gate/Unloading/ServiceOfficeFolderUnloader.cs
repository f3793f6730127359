/*
 * Writes service office output as files in a single folder, which Init creates when it is missing.
 * Each Send builds the full path, logs a warning if a file with that name already exists, writes
 * the file over it, and logs the upload. The unloader is always enabled, and CheckAndReport always
 * returns true.
 */
using obveza.Logs;

namespace beltatra.Gate.Unloading
{
    using System;
    using System.IO;

    using Properties;

    internal class ServiceOfficeFolderUnloader : IAdditionalUnloader
    {
        private readonly string _folderName;
        private readonly string _actionName;

        public bool IsEnabled => true;

        public ServiceOfficeFolderUnloader(string actionName, string folderName)
        {
            _actionName = actionName;
            _folderName = folderName;
        }
        
        public bool Init()
        {
            // Directory.CreateDirectory also creates any missing parent folders. An exception it
            // throws propagates out of Init.
            if (!Directory.Exists(_folderName))
            {
                Directory.CreateDirectory(_folderName);
            }
            return true;
        }

        public void Close()
        {
        }

        /// <summary>
        /// Only warns; the write that follows still replaces the existing file.
        /// </summary>
        private void ReportIfExists(string filename)
        {
            var fullFilename = Path.Combine(_folderName, filename);

            if (File.Exists(fullFilename))
            {
                ObvezaLog.PrintFileName(LogMsgTypes.Warning, _actionName, fullFilename, Resource.OutputFileAlreadyExists, fullFilename);
            }
        }
        
        private void ReportSent(string fullFilename)
        {
            ObvezaLog.PrintFileName(LogMsgTypes.Information, _actionName, fullFilename, Resource.ServiceOfficeMessageUploadedToFile, fullFilename);
        }

        public void Send(string filename, Action<TextWriter> writeAction)
        {
            var fullFilename = Path.Combine(_folderName, filename);
            ReportIfExists(filename);

            // StreamWriter writes UTF-8 by default, the same encoding File.WriteAllText uses in
            // the string overload.
            using (var textWriter = new StreamWriter(fullFilename))
            {
                writeAction(textWriter);
                textWriter.Flush();
            }

            ReportSent(fullFilename);
        }

        public void Send(string filename, byte[] data)
        {
            var fullFilename = Path.Combine(_folderName, filename);
            ReportIfExists(filename);

            File.WriteAllBytes(fullFilename, data);

            ReportSent(fullFilename);
        }

        public void Send(string filename, string text)
        {
            var fullFilename = Path.Combine(_folderName, filename);
            ReportIfExists(filename);

            File.WriteAllText(fullFilename, text);
            ReportSent(fullFilename);
        }

        public bool CheckAndReport() => true;
    }
}
