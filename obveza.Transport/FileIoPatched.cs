/*
 * Copies and moves files on a Mono runtime with extra handling. Symbolic links are recreated as
 * links at the destination. On runtime 6.0 or later, file transfers go through MoveOrCopyFile.
 * There, a move on a runtime below 6.10 first tries a direct rename, and an
 * UnauthorizedAccessException is accepted when the destination already holds the source's content.
 * The runtime version is read once per process and decides which path is taken.
 */
using System;
using System.IO;
using obveza.Logs;
using obveza.Tools;
using obveza.Transport.Properties;
using Mono.Unix;
using Mono.Unix.Native;

namespace obveza.Transport
{
    public static class FileIoPatched
    {
        /// <summary>
        /// Computed once per process; if detection fails it is 0.0, which is below both thresholds,
        /// so plain File.Copy or File.Move is used.
        /// </summary>
        private static readonly Version _platformVersion = GetPlatformVersion();
        private static readonly Version _version60 = new Version(6, 0);
        private static readonly Version _version610 = new Version(6, 10);

        private static Version GetPlatformVersion()
        {
            try
            {
                var version = ComputerInformation.PlatformVersion;
                ObvezaLog.PrintArgs(LogMsgTypes.Info, "InitFileIoPatched", "Mono: '{0}'", version);
                // new Version throws on a string it cannot parse; that and any lookup failure land
                // in the catch and give 0.0.
                return new Version(version);
            }
            catch (Exception ex)
            {
                ObvezaLog.Print(LogMsgTypes.Error, "InitFileIoPatched", ex.ToString());
                ObvezaLog.Print(LogMsgTypes.Info, "InitFileIoPatched", Resources.InitEmptyPlatformVersion);
                return new Version();
            }
        }

        public static void Copy(string source, string destination, bool overwrite)
        {
            MoveOrCopy(source, destination, overwrite, CopySymlink, false);
        }

        public static void Move(string source, string destination)
        {
            // Moves never overwrite: overwrite is false here.
            MoveOrCopy(source, destination, false, MoveSymlink, true);
        }

        private static void MoveOrCopy(string source, string destination, bool overwrite, Action<string, string, bool, UnixSymbolicLinkInfo> moveOrCopySymlinkAction, bool move)
        {
            // The entry is inspected without following the link, so a symlink source is handled as
            // a link even if its target is a file.
            if (UnixFileSystemInfo.GetFileSystemEntry(source) is UnixSymbolicLinkInfo sourceSymlinkInfo)
            {
                moveOrCopySymlinkAction(source, destination, overwrite, sourceSymlinkInfo);
            }
            else if ((_platformVersion >= _version60) && (!File.Exists(destination) || overwrite))
            {
                // Reached only on runtime 6.0 or later and when the destination is absent or may
                // be overwritten; otherwise the plain File calls below handle the request.
                MoveOrCopyFile(source, destination, overwrite, move);
            }
            else if (move)
            {
                File.Move(source, destination);
            }
            else
            {
                File.Copy(source, destination, overwrite);
            }
        }

        private static void MoveOrCopyFile(string source, string destination, bool overwrite, bool move)
        {
            // The rename shortcut needs a move, a runtime below 6.10, an existing source and no
            // existing destination. When rename returns non-zero, for example across file systems,
            // the code falls back to File.Move.
            if (move && (_platformVersion < _version610) && ((Syscall.lstat(source, out _)) == 0)
                && ((Syscall.lstat(destination, out _)) != 0) 
                && (Stdlib.rename(source, destination) == 0))
            {
                ObvezaLog.PrintArgs(LogMsgTypes.Debug, "MoveOrCopyFile.RenameFile",
                    Resources.FileMovedFromTo, source, destination);

            } else try
            {
                if (move)
                {
                    File.Move(source, destination);
                }
                else
                {
                    File.Copy(source, destination, overwrite);
                }
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                // Only this exception type gets the recovery check; others propagate.
                HandleUnauthorizedAccessException(source, destination, move, unauthorizedAccessException);
            }
        }

        private static void HandleUnauthorizedAccessException(string source, string destination, bool move, UnauthorizedAccessException unauthorizedAccessException)
        {
            var sourceFileInfo = new FileInfo(source);
            var destinationFileInfo = new FileInfo(destination);

            // Recovery needs both files; if either is missing, the original exception is rethrown.
            if (!(destinationFileInfo.Exists && sourceFileInfo.Exists))
            {
                throw unauthorizedAccessException;
            }

            // An empty destination beside a non-empty source is filled by copying the whole source
            // stream over it.
            if ((destinationFileInfo.Length == 0) && (sourceFileInfo.Length != 0))
            {
                #region Копирование потоком

                ObvezaLog.PrintArgs(LogMsgTypes.Debug, "MoveOrCopyFile.CopyingStream",
                    Resources.CopyMoveStream, source, destination, move ? Resources.Move : Resources.Copy);

                ObvezaLog.PrintArgs(LogMsgTypes.Debug, "MoveOrCopyFile.CopyingStream", Resources.CopyContent,
                    source, destination, sourceFileInfo.Length);

                using (var sourceFileStream = new FileStream(source, FileMode.Open, FileAccess.Read))
                {
                    using (var destinationFileStream = new FileStream(destination, FileMode.Create, FileAccess.Write))
                    {
                        sourceFileStream.CopyTo(destinationFileStream);
                    }
                }

                #endregion
            }
            else if ((destinationFileInfo.Length == sourceFileInfo.Length) && (destinationFileInfo.Length > 0))
            {
                #region Проверка потоком последних 64кб

                ObvezaLog.PrintArgs(LogMsgTypes.Debug, "MoveOrCopyFile.CheckStream",
                    Resources.CheckLastBytes, source, destination, move ? Resources.Move : Resources.Copy);

                // Compares the last min(64 KiB, length) bytes. For 100 000 bytes both streams
                // start at 34 464 and 65 536 bytes are read; for 1 000 bytes the whole file is
                // compared from offset 0.
                var length = (int)Math.Min(0x10000, destinationFileInfo.Length);
                var sourceBuffer = new byte[length];
                var destinationBuffer = new byte[length];

                ObvezaLog.PrintArgs(LogMsgTypes.Debug, "MoveOrCopyFile.CheckStream",
                    Resources.CheckLastBytesMatches, length, destination);

                using (var sourceFileStream = new FileStream(source, FileMode.Open, FileAccess.Read))
                {
                    using (var destinationFileStream = new FileStream(destination, FileMode.Open, FileAccess.Read))
                    {
                        sourceFileStream.Position = sourceFileInfo.Length - length;
                        destinationFileStream.Position = destinationFileInfo.Length - length;
                        sourceFileStream.Read(sourceBuffer, 0, length);
                        destinationFileStream.Read(destinationBuffer, 0, length);
                    }
                }

                for (var i = 0; i < length; i++)
                {
                    if (sourceBuffer[i] != destinationBuffer[i])
                    {
                        ObvezaLog.Print(LogMsgTypes.Debug, "MoveOrCopyFile.CheckStream", Resources.IncompletedCopy);
                        // Any differing byte means the transfer is treated as incomplete and the
                        // original exception is rethrown.
                        throw unauthorizedAccessException;
                    }
                }

                ObvezaLog.PrintArgs(LogMsgTypes.Debug, "MoveOrCopyFile.CheckStream", Resources.TransferCompleted,
                    move ? Resources.Move : Resources.Copy);

                #endregion
            }
            else
            {
                // Other size combinations, such as differing non-zero lengths or both files empty,
                // are not recovered.
                throw unauthorizedAccessException;
            }

            try
            {
                // Recovered transfers take the source's modification time; a failure to set it is
                // logged and ignored.
                destinationFileInfo.LastWriteTimeUtc = sourceFileInfo.LastWriteTimeUtc;
            }
            catch
            {
                ObvezaLog.PrintArgs(LogMsgTypes.Debug, nameof(MoveOrCopyFile), Resources.UnableChangeDate, destination);
            }

            if (move)
            {
                ObvezaLog.PrintArgs(LogMsgTypes.Debug, nameof(MoveOrCopyFile), Resources.RemovingSourceFile, source);

                // The source is deleted only after the destination was filled or verified, which
                // completes the move.
                File.Delete(source);
            }
        }

        private static void MoveSymlink(string source, string destination, bool overwrite, UnixSymbolicLinkInfo sourceSymlinkInfo)
        {
            // The new link exists before the source link is removed. If that removal fails, the
            // new link is deleted and the error rethrown, leaving only the source.
            CopySymlink(source, destination, sourceSymlinkInfo, out var destinationSymlinkInfo);
            try
            {
                sourceSymlinkInfo.Delete();
            }
            catch
            {
                destinationSymlinkInfo.Delete();
                throw;
            }
        }

        private static void CopySymlink(string source, string destination, bool overwrite, UnixSymbolicLinkInfo sourceSymlinkInfo)
        {
            // An existing destination is removed only when overwrite is set.
            if (File.Exists(destination) && overwrite)
            {
                File.Delete(destination);
            }

            CopySymlink(source, destination, sourceSymlinkInfo, out _);
        }

        private static void CopySymlink(string source, string destination, UnixSymbolicLinkInfo sourceSymlinkInfo, out UnixSymbolicLinkInfo destinationSymlinkInfo)
        {
            // A link target is reused as is when both paths share a directory. Otherwise it is
            // combined with the source's directory, so /a/l pointing to t becomes /b/l pointing to
            // /a/t.
            var isSameDirectory = UnixPath.GetDirectoryName(source) == UnixPath.GetDirectoryName(destination);
            var link = sourceSymlinkInfo.ContentsPath;

            destinationSymlinkInfo = new UnixSymbolicLinkInfo(destination);
            if (isSameDirectory)
            {
                destinationSymlinkInfo.CreateSymbolicLinkTo(link);
            }
            else
            {
                var newSource = UnixPath.Combine(UnixPath.GetDirectoryName(source), link);
                destinationSymlinkInfo.CreateSymbolicLinkTo(newSource);
            }
        }
    }
}
