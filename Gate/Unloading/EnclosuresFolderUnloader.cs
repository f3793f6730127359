/*
 * Writes enclosure output as files in an output folder. The TextWriter overload writes directly
 * into FolderName, while the byte and string overloads take their directory from
 * GetPathAndIncrement. Only the byte overload asks the optional FileEraser to delete an existing
 * file first. Init only logs the folder setup, Close does nothing, and CheckAndReport requires the
 * folder to be enabled and to exist.
 */
using beltatra.Common.Tools;

namespace beltatra.Gate.Unloading
{
    using System;
    using System.IO;

    using obveza.Logs;

    using Properties;

    internal class EnclosuresFolderUnloader : IAdditionalUnloader
    {
        private readonly OutputFolder _folder;
        private readonly string _title;
        private readonly string _actionName;
        /// <summary>
        /// Optional. When it is null, an existing file is simply overwritten by File.WriteAllBytes.
        /// </summary>
        private readonly FileEraser _fileEraser;

        public bool IsEnabled => _folder.IsEnabled;

        public EnclosuresFolderUnloader(string actionName, string title, OutputFolder folder, FileEraser fileEraser = null)
        {
            _actionName = actionName;
            _folder = folder;
            _title = title ?? string.Empty;
            _fileEraser = fileEraser;
        }
        /// <summary>
        /// This constructor sets no title and no eraser, so Init logs nothing and the byte overload
        /// never deletes first.
        /// </summary>
        public EnclosuresFolderUnloader(string actionName, OutputFolder folder)
        {
            _actionName = actionName;
            _folder = folder;
            _title = string.Empty;
        }

        public bool Init()
        {
            WriteLogReport();

            return true;
        }

        private void WriteLogReport()
        {
            if(string.IsNullOrEmpty(_title))
            {
                return;
            }

            ObvezaLog.Print(LogMsgTypes.Information,
                _actionName,
                _title + _folder.FolderName + (_folder.IsEnabled ? Resource.Enabled : Resource.Disabled));

            if (_folder.AreSubfoldersEnabled)
            {
                ObvezaLog.Print(LogMsgTypes.Information,
                    _actionName,
                    Resource.SubFolders + Resource.Enabled);
            }
        }

        public void Close()
        {
        }

        /// <summary>
        /// The file is created or overwritten and written as UTF-8, the StreamWriter default.
        /// </summary>
        public void Send(string filename, Action<TextWriter> writeAction)
        {
            var fullFilename = Path.Combine(_folder.FolderName, filename);

            using (var textWriter = new StreamWriter(fullFilename))
            {
                writeAction(textWriter);
                textWriter.Flush();
            }

            ObvezaLog.PrintFileName(LogMsgTypes.Information, _actionName, fullFilename, Resource.FileUploaded + fullFilename);
        }

        public void Send(string filename, byte[] data)
        {
            // The directory comes from GetPathAndIncrement rather than FolderName, so it can
            // differ from the one the TextWriter overload uses.
            var fullFilename = Path.Combine(_folder.GetPathAndIncrement(), filename);

            _fileEraser?.DeleteExistingFile(fullFilename, true);
            
            File.WriteAllBytes(fullFilename, data);

            ObvezaLog.PrintFileName(LogMsgTypes.Information, _actionName, fullFilename, Resource.FileUploaded + fullFilename);
        }

        public void Send(string filename, string text)
        {
            var fullFilename = Path.Combine(_folder.GetPathAndIncrement(), filename);

            // File.WriteAllText overwrites any existing file and, unlike the byte overload,
            // involves no eraser.
            File.WriteAllText(fullFilename, text);
            ObvezaLog.PrintFileName(LogMsgTypes.Information, _actionName, fullFilename, Resource.FileUploaded + fullFilename);
        }

        /// <summary>
        /// Returns false and logs the folder name when the folder is disabled or does not exist.
        /// </summary>
        public bool CheckAndReport()
        {
            if (IsEnabled && Directory.Exists(_folder.FolderName))
            {
                return true;
            }

            ObvezaLog.Print(LogMsgTypes.Information, _actionName, string.Format(Resource.ErrorDirOutputEmpty, _folder.FolderName));
            return false;
        }
    }
}
