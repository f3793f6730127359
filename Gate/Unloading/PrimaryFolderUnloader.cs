/*
 * Delivers a primary file into a configured output folder by copying or moving it under a given
 * name, logging each transfer. All three public transfer methods end in copyOrMoveFile, which
 * removes any existing target through the optional eraser, performs the copy or move, and on
 * failure logs, deletes the partial target and throws GateSaxException wrapping the original
 * error. Init only writes a start-up log line when a title was given.
 */
using System;
using System.IO;
using obveza.Logs;
using obveza.Transport;
using beltatra.Common.Tools;
using beltatra.Gate.Properties;

namespace beltatra.Gate.Unloading
{
    /// <summary>
    /// Файловый выгрузчик первичного квитка
    /// </summary>
    internal class PrimaryFolderUnloader : IPrimaryUnloader
    {
        public bool IsEnabled
        {
            get { return _folder.IsEnabled; }
        }
        /// <summary>
        /// When true, copyOrMoveFile creates a missing destination folder; otherwise the folder is
        /// expected to exist.
        /// </summary>
        public bool IsNeedCreateFolder { get; set; }

        /// <summary>
        /// Инициализация
        /// </summary>
        public bool Init()
        {
            // Always returns true; the method only logs.
            WriteLogReport();

            return true;
        }

        private void WriteLogReport()
        {
            // An unloader built without a title, as by the three-argument constructor, logs
            // nothing here.
            if (string.IsNullOrEmpty(_title))
            {
                return;
            }

            ObvezaLog.Print(LogMsgTypes.Info, _actionName, _title + _folder.FolderName + (_folder.IsEnabled ? Resource.Enabled : Resource.Disabled));
            if (_folder.AreSubfoldersEnabled)
            {
                ObvezaLog.Print(LogMsgTypes.Info, _actionName, Resource.SubFolders + Resource.Enabled);
            }
        }

        /// <summary>
        /// Закрытие выгрузчика
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// copySource chooses copy, which keeps the source, or move, which does not; filename is
        /// both the name inside destinationFolder and the name logged.
        /// </summary>
        private void copyOrMoveFile(string sourceFilename, string destinationFolder, string filename, bool copySource)
        {
            if (IsNeedCreateFolder && !Directory.Exists(destinationFolder))
            {
                Directory.CreateDirectory(destinationFolder);
            }

            var outFilename = Path.Combine(destinationFolder, filename);

            try
            {
                // Runs before the transfer because the copy is told not to overwrite; with no
                // eraser nothing is deleted first.
                _fileEraser?.DeleteExistingFile(outFilename, true);

                if (copySource)
                {
                    FileIoPatched.Copy(sourceFilename, outFilename, false);
                }
                else
                {
                    FileIoPatched.Move(sourceFilename, outFilename);
                }

                ObvezaLog.PrintFileName(LogMsgTypes.Info, _actionName, filename, Resource.ralneVanLogMessInputFileRemovedTo, filename, outFilename);
            }
            catch (Exception e)
            {
                var message = string.Format(Resource.CopyFileError, sourceFilename, outFilename, e.Message);
                ObvezaLog.PrintFileName(LogMsgTypes.Error, _actionName, filename, message);

                // Removes whatever part of the target was written; skipped when no eraser was
                // given.
                _fileEraser?.DeleteFile(outFilename);

                throw new GateSaxException(message, e);
            }
        }

        public void Copy(string filename, string sourceFilename)
        {
            // The target folder comes from _folder.GetPathAndIncrement, not from FolderName
            // directly.
            copyOrMoveFile(sourceFilename, _folder.GetPathAndIncrement(), filename, true);
        }

        public void Copy(string filename, string subfolder, string sourceFilename)
        {
            // Builds the path from the base FolderName, bypassing GetPathAndIncrement: folder out
            // and subfolder a give out\a, which is created here whether or not IsNeedCreateFolder
            // is set.
            var dir = Path.Combine(_folder.FolderName, subfolder);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            copyOrMoveFile(sourceFilename, dir, filename, true);
        }

        public void Move(string filename, string sourceFilename)
        {
            copyOrMoveFile(sourceFilename, Path.Combine(_folder.GetPathAndIncrement()), filename, false);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public PrimaryFolderUnloader(string actionName, string title, OutputFolder folder, FileEraser fileEraser)
        {
            _actionName = actionName;
            _folder = folder;
            // A null title becomes empty, so Init skips logging.
            _title = title ?? string.Empty;
            _fileEraser = fileEraser;
        }

        public PrimaryFolderUnloader(string actionName, OutputFolder folder, FileEraser fileEraser)
        {
            _actionName = actionName;
            _folder = folder;
            _title = string.Empty;
            _fileEraser = fileEraser;
        }

        #region Поля

        private readonly string _actionName;
        private readonly OutputFolder _folder;
        private readonly string _title;
        private readonly FileEraser _fileEraser;

        #endregion
    }
}
