/*
 * Polls a directory and reports each file that has appeared since the previous scan to a callback
 * given at construction. Start checks that the directory exists and scans it at once, so files
 * already present are reported. After that, checkFiles rescans on demand. Each scan swaps the two
 * name sets, so the names seen last time become the reference while the current set is refilled,
 * and only names missing from that reference reach the callback. Start must come before
 * checkFiles, because scans read the directory path that Start stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using obveza.Logs;
using obveza.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    public class FileRegistrator : AFileRegistrator
    {
        /// <summary>
        /// Receives the full path of each newly seen file.
        /// </summary>
        public delegate void RegisterFileDelegate( string filename );

        #region Private fields

        /// <summary>
        /// Set only by setDir, and null until Start finds the directory. A scan before that fails
        /// in the DirectoryInfo constructor, is logged, and returns false.
        /// </summary>
        protected string _dir;
        private readonly RegisterFileDelegate _registerFile;

        private readonly object _startingLock = new object();

        /// <summary>
        /// Full names recorded by the latest scan. This set and PreviousFiles trade places on each
        /// scan instead of being reallocated.
        /// </summary>
        private SortedSet<string> Files = new SortedSet<string>();

        private SortedSet<string> PreviousFiles = new SortedSet<string>();

        #endregion Private fields

        public FileRegistrator(RegisterFileDelegate registerFile)
        {
            _registerFile = registerFile;
        }

        public override RegistrarStatus Start(string folderPath)
        {
            RegistrarStatus status = setDir(folderPath);
            if (status != RegistrarStatus.E_SUCCESS)
            {
                return ErrorCode;
            }

            return status;
        }

        public override void Done()
        {
        }

        #region Private methods

        /// <summary>
        /// Stores the directory and scans it under _startingLock only if it exists. For a missing
        /// directory, ErrorCode becomes E_WRONG_DIR and ErrorText is formatted with the given path.
        /// </summary>
        private RegistrarStatus setDir( string dir )
        {
            ErrorText = "";
            if ( Directory.Exists( dir ) )
            {
                _dir = dir;
                lock ( _startingLock )
                {
                    findChangesWhileStarting();
                }

                ErrorCode = RegistrarStatus.E_SUCCESS;
            }
            else
            {
                ErrorCode = RegistrarStatus.E_WRONG_DIR;
                ErrorText = string.Format( aErrorText[ ErrorCode ], dir );
            }
            return ErrorCode;
        }

        /// <summary>
        /// Runs the first scan with no cancellation, so every file already in the folder goes to
        /// the callback. A SystemException that escapes the scan sets E_EXTERNAL and puts its
        /// message into ErrorText.
        /// </summary>
        protected virtual void findChangesWhileStarting()
        {
            // Здесь на старте проверяю папку. Если в ней есть файлы, то их нужно обработать.
            try
            {
                findNewFiles(CancellationToken.None);
                ErrorCode = RegistrarStatus.E_SUCCESS;
                ErrorText = "";
            }
            catch (SystemException sysException)
            {
                ErrorCode = RegistrarStatus.E_EXTERNAL;
                ErrorText = string.Format(aErrorText[ErrorCode], sysException.Message);
            }
        }

        /// <summary>
        /// Entry point for later scans. The token lets a scan stop between files.
        /// </summary>
        public virtual void checkFiles(CancellationToken cancellationToken)
        {
            findNewFiles(cancellationToken);
        }

        /// <summary>
        /// Returns true when the directory held any files at all, new or not. Returns false when
        /// listing fails, when the directory is empty, or when the scan is cancelled.
        /// </summary>
        protected bool findNewFiles(CancellationToken cancellationToken)
        {
            FileInfo[] chkFileInfo = null;
            try
            {
                DirectoryInfo fileDir = new DirectoryInfo( _dir );
                chkFileInfo = fileDir.GetFiles();
            }
            catch (Exception e)
            {
                ObvezaLog.PrintArgs( LogMsgTypes.Error, ApplicationState.Name, "FileRegistrator.GetFiles error - " + e.Message );
                return false;
            }

            // This check comes before the swap, so a scan cancelled here leaves both name sets as
            // they were.
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }
            
            // Example: the last scan saw a and b, and this one sees b and c. PreviousFiles becomes
            // {a, b}, Files is refilled with {b, c}, and only c is reported.
            var buffer = PreviousFiles;
            PreviousFiles = Files;
            Files = buffer;
            Files.Clear();
            if (chkFileInfo.Length > 0)
            {
                // Orders files by creation time, then last write time, then name, so the callback
                // receives them oldest first.
                Array.Sort(chkFileInfo, CompareFileInfoByTime);
                foreach (FileInfo fileInfo in chkFileInfo)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }
                
                    string chkFilename = fileInfo.Name;

                    // Names that start with a dot are neither recorded nor reported.
                    if ( chkFilename.Length > 0 && chkFilename[ 0 ] != '.' )
                    {
                        // Сначала получаю его полное имя
                        string currentFileFullName = fileInfo.FullName;
                        Files.Add(currentFileFullName);

                        // A file present at both scans is not reported again, even if it was
                        // replaced in between under the same name.
                        if (!PreviousFiles.Contains(currentFileFullName))
                        {
                            _registerFile?.Invoke(currentFileFullName);
                        }
                    }
                }
            }
            return chkFileInfo.Length > 0;
        }

        /// <summary>
        /// The final tie-break uses string.Compare, which compares the names by the current
        /// culture.
        /// </summary>
        private int CompareFileInfoByTime(FileInfo file1, FileInfo file2)
        {
            int compareResult = DateTime.Compare(file1.CreationTimeUtc, file2.CreationTimeUtc);

            if (compareResult == 0)
            {
                compareResult = DateTime.Compare(file1.LastWriteTimeUtc, file2.LastWriteTimeUtc);
            }

            if (compareResult == 0)
            {
                compareResult = string.Compare(file1.Name, file2.Name);
            }

            return compareResult;
        }

        #endregion Private methods
    }
}
