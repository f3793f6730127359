/*
 * Writes and reads the local protocol file. From byte 32 each file holds a 4-byte name length and
 * then the file's own name in code page 1251, and records follow as text.
 * LogHashes.CheckStreamHash runs when an existing file is opened, and SetStreamHash runs when a
 * file is created, when it is closed and on writeHash. An instance owns one StreamWriter between a
 * writable Open and Close, while the static ReadLog methods open their own read-only streams. One
 * static mutex serializes opens, writes, closes and reads across all instances and threads.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;

using obveza.Tools;

namespace obveza.Logs {
    public class LogWriter {

        #region globals
        /// <summary>
        /// Shared by every instance and by the static readers; each WaitOne is paired with
        /// ReleaseMutex in a finally on the same thread, since a Mutex must be released by the
        /// thread that owns it.
        /// </summary>
        internal static readonly Mutex mtxLock = new Mutex( );

        /// <summary>
        /// Set only by a writable Open and cleared by Close; null means no file is open for
        /// writing.
        /// </summary>
        private StreamWriter swLog = null;
        #endregion

        #region constructor
        internal LogWriter() { }
        #endregion

        #region public functions

        /// <summary>
        /// Проверка файла протокола на корректность (только для чтения)
        /// </summary>
        /// <param name="filename">имя файла</param>
        /// <returns>false</returns>
        public static bool Check(string filename) {
            // Opens an existing file read-only just to run Open's hash and name checks. Only
            // IOException is caught and logged as a warning; any other exception leaves after the
            // finally has called Close. The result is false on every path, so problems show up
            // only in the log.
            if(File.Exists(filename)) {
                var writter = new LogWriter();

                try {
                    writter.Open(filename, true);
                } catch(IOException e) {
                    ObvezaLog.Print(LogMsgTypes.Warning, Properties.Resources.obvezaLogProtocolCheck, e.Message);
                } finally {
                    writter.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Opens file with normal flags and buffer
        /// </summary>
        /// <param name="strFileName">Полное имя открываемого файла</param>
        internal void Open(string strFileName) {
            Open(strFileName, false);
        }

        /// <summary>
        /// Opens file with given parameters
        /// </summary>
        /// <param name="strFileName">Полное имя открываемого файла</param>
        /// <param name="onlyread">Обработка для чтения</param>
        internal void Open(string strFileName, bool onlyread) {
            // Stays null until the FileStream is built, so the finally closes only a stream that
            // exists.
            FileStream fs = null;
            try {
                mtxLock.WaitOne();
                var existfile = File.Exists(strFileName);
                // FileShare.Read lets ReadLog, which asks only for read access, open the file
                // while it is being written, but a second writer is refused.
                fs = new FileStream(strFileName, FileMode.OpenOrCreate, onlyread ? FileAccess.Read : FileAccess.ReadWrite, FileShare.Read);
                if(!onlyread)
                    swLog = new StreamWriter(fs, Encoding.GetEncoding(1251));

                // An existing file must pass the hash check and carry its own name in its header;
                // either failure throws into the catch below.
                if(existfile) {
                    LogHashes.CheckStreamHash(fs);
                    CheckLogFilename(fs);
                } else {
                    // A new file gets its header at offset 32: the name length as a 4-byte integer
                    // in machine byte order, then the name bytes. For example, a 12-character name
                    // writes the length 12 and then 12 bytes, one per character in this code page,
                    // ending at offset 48.
                    fs.Seek(32, SeekOrigin.Begin);
                    var bname = Encoding.GetEncoding(1251).GetBytes(Path.GetFileName(strFileName));
                    var len = BitConverter.GetBytes(bname.Length);
                    fs.Write(len, 0, len.Length);
                    fs.Write(bname, 0, bname.Length);

                    LogHashes.SetStreamHash(fs);
                }
                // Moves to the end so the writer appends after the header and after any existing
                // records.
                fs.Seek(0, SeekOrigin.End);
            } catch(Exception e) {
                // In recovery state a damaged file is reported as an error record and Open returns
                // normally; otherwise the exception reaches the caller.
                if (LogHash.IsMELNEMEXRecoveryState) {
                    ObvezaLog.PrintFileName(LogMsgTypes.Error, Properties.Resources.obvezaLogFileDamagedErrorCaption, strFileName, Properties.Resources.obvezaLogProtocolFileDamagedError, strFileName, e.Message);
                } else
                    throw;
            } finally {
                // A writable stream stays open here, owned by swLog until Close.
                if(onlyread && fs != null) fs.Close();
                mtxLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Sets the hash before closing, so the file carries it for everything written. Exceptions
        /// from hashing or closing are swallowed, and swLog ends up null, so a repeated Close only
        /// takes and releases the mutex.
        /// </summary>
        internal void Close() {
            try {
                mtxLock.WaitOne();
                if(swLog != null) {
                    try {
                        writeHash();
                    } finally {
                        swLog.Close();
                    }
                }
                swLog = null;
            } catch(Exception) {
            } finally {
                mtxLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Needs an open writer. After hashing and flushing it seeks to the end, so later WriteLine
        /// calls append there whatever position SetStreamHash leaves.
        /// </summary>
        internal void writeHash() {
            LogHashes.SetStreamHash(swLog.BaseStream as FileStream);
            swLog.Flush();
            swLog.BaseStream.Seek(0, SeekOrigin.End);
        }

        /// <summary>
        /// Each record's ToString is written as one line running from \x03 to \x05, and a flush per
        /// batch keeps readers up to date; a writable Open must come first.
        /// </summary>
        internal void Write(List<LogRecord> arrRecs) {
            try {
                mtxLock.WaitOne();
                foreach(var r in arrRecs)
                    swLog.WriteLine(r);
                swLog.Flush();
            } finally {
                mtxLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns -1 when no writer is open, which ObvezaLog's 5 MiB size check treats as a small
        /// file.
        /// </summary>
        public long FileSize {
            get {
                if(swLog != null)
                    return swLog.BaseStream.Length;
                return -1;
            }
        }

        /// <summary>
        /// The comparison is case-sensitive, so a renamed or copied log fails. For example, opening
        /// b.log whose header holds a.log throws a message that names a.log as the name it needs.
        /// </summary>
        private static void CheckLogFilename(FileStream logStream) {
            var fullname = logStream.Name;
            string prevfilename;
            if(!TryReadLogFilename(logStream, out prevfilename))
                throw new FileLogException(string.Format(Properties.Resources.obvezaLogProtocolInternalNameReadingFailsException, fullname));
            if(string.Compare(prevfilename, Path.GetFileName(fullname)) != 0)
                throw new FileLogException(string.Format(Properties.Resources.obvezaLogWrongProtocolFileNameException, fullname) + ". " + string.Format(Properties.Resources.obvezaLogDemandName, prevfilename));
        }

        /// <summary>
        /// On success the position is left just after the name, which is where ReadLogLastRecs
        /// starts parsing. A short read returns false, while a negative length (the byte array
        /// cannot be made) or any read error is rethrown as FileLogException.
        /// </summary>
        private static bool TryReadLogFilename(FileStream logStream, out string logFileName) {
            logFileName = string.Empty;
            try {
                var bNameLen = new byte[4];
                logStream.Seek(32, SeekOrigin.Begin);
                if(logStream.Read(bNameLen, 0, 4) != 4)
                    return false;
                var namelen = BitConverter.ToInt32(bNameLen, 0);
                var bname = new byte[namelen];
                if(logStream.Read(bname, 0, namelen) != namelen)
                    return false;
                logFileName = Encoding.GetEncoding(1251).GetString(bname);
            } catch(Exception e) {
                throw new FileLogException(string.Format(Properties.Resources.obvezaLogProtocolInternalNameReadingFailsException, logStream.Name), e);
            }
            return true;
        }
        #endregion

        #region static

        /// <summary>
        /// Everything up to and including the first \x03 is consumed and dropped, which skips any
        /// header bytes. A record then runs from its line to the line ending in \x05, so multi-line
        /// text is joined again with line breaks: \x03Info\x04t\x04c\x04u\x04p\x04first followed by
        /// second\x05 gives the Text first, newline, second. A record cut off by end of file is
        /// still added, and LogRecord turns an array shorter than six fields into an Error record.
        /// Disposing the reader also closes fs.
        /// </summary>
        private static List<LogRecord> ReadLogFromFileStream(FileStream fs) {
            var alog = new List<LogRecord>();

            using(var sr = new StreamReader(fs, Encoding.GetEncoding(1251))) {
                string str;
                skipUntil(sr, (char)3);
                while((str = sr.ReadLine()) != null) {
                    var strbuf = new StringBuilder(str);
                    // The empty test comes first because indexing an empty string would throw; an
                    // empty line never ends a record.
                    while (str == "" || str[str.Length - 1] != (char)5) {
                        str = sr.ReadLine();
                        if (str == null)
                            break;
                        strbuf.AppendLine();
                        strbuf.Append(str);
                    }
                    var arrElements = strbuf.ToString().Trim((char)3, (char)5).Split((char)4);
                    alog.Add(new LogRecord(arrElements));
                }

                return alog;
            }
        }
        /// <summary>
        /// Reads until ch has been consumed or Read returns -1 at end of stream.
        /// </summary>
        private static void skipUntil(StreamReader sr, char ch) {
            int c;
            do {
                c = sr.Read();
            } while (c != ch && c != -1);
        }

        /// <summary>
        /// Reads starting offset bytes after byte 32: offset 0 seeks to 32 and offset 100 to 132. A
        /// negative offset keeps the position the checks left, or 0 if they did not run. The checks
        /// run only when requested and the file is not empty. FileLogException passes through
        /// unchanged; any other failure is wrapped in one that names the file.
        /// </summary>
        public static List<LogRecord> ReadLog(string fullfilename, long offset, bool checkhash) {
            mtxLock.WaitOne();
            try {
                using (var fs = new FileStream(fullfilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    if (checkhash && (fs.Length > 0)) {
                        LogHashes.CheckStreamHash(fs);
                        CheckLogFilename(fs);
                    }
                    if (fs.Length == 0)
                        return new List<LogRecord>( );
                    if (offset > 0)
                        fs.Seek(offset + 32, SeekOrigin.Begin);
                    else if (offset == 0)
                        fs.Seek(32, SeekOrigin.Begin);

                    return ReadLogFromFileStream(fs);
                }
            } catch (FileLogException) {
                throw;
            } catch (Exception e) {
                throw new FileLogException(string.Format(Properties.Resources.obvezaLogWrongProtocolFileFormatException, fullfilename), e);
            } finally {
                mtxLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Читает указанное количество записей с конца
        /// </summary>
        /// <param name="fullfilename"></param>
        /// <param name="CountLastRecs"></param>
        /// <returns></returns>
        public static List<LogRecord> ReadLogLastRecs(string fullfilename, int CountLastRecs = 0) {
            // Checks only the stored name, not the hash, and then parses every record. For
            // example, asking for 3 of 10 records copies indexes 7 to 9; zero, a negative count,
            // or a count not below the total returns everything. Unlike ReadLog, exceptions are
            // not wrapped.
            mtxLock.WaitOne();
            try {
                using (var fs  = new FileStream(fullfilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    CheckLogFilename(fs);

                    var allrecs = ReadLogFromFileStream(fs);
                    if ((CountLastRecs > 0) && (CountLastRecs < allrecs.Count)) {
                        var selectedrecs = new LogRecord[CountLastRecs];
                        allrecs.CopyTo(allrecs.Count - CountLastRecs, selectedrecs, 0, CountLastRecs);
                        return new List<LogRecord> (selectedrecs);
                    } else {
                        return allrecs;
                    }
                }
            } finally {
                mtxLock.ReleaseMutex();
            }
        }
        #endregion
    }
}
