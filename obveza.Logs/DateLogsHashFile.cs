/*
 * Keeps, for one day folder, a list file named after the folder with a .hash extension. The file
 * holds a 32-byte hash header followed by log file names in code page 1251, each preceded by CR
 * LF. Every read or change opens the file and verifies the header through
 * LogHashes.CheckStreamHash, and every change ends with LogHashes.SetStreamHash so the header
 * matches the new content. The static mutex is shared by all instances; the private createFile
 * variants do not take it and rely on their callers.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;

using obveza.Tools;

using obveza.Logs.Properties;

namespace obveza.Logs
{
	/// <summary>
	/// Файл со списком имён протоколов.
	/// Отвечает за CRUD с файлами имён протоколов.
	/// </summary>
	public class DateLogsHashFile
	{
		private static readonly Encoding encoding = Encoding.GetEncoding(1251);
		/// <summary>
		/// Unnamed, so it is local to this process; addLogFile, readLogFilesList,
		/// AddLogToHashForToday and createForToday hold it across their whole open, verify, modify
		/// and rehash sequence.
		/// </summary>
		private static readonly Mutex mtx = new Mutex();
		private readonly HashedDateLogsDirectory ContainerLogsDirectory;

		#region Свойства

		/// <summary>
		/// Имя файла со списком имён протоколов.
		/// </summary>
		public string FileName { get; protected set; }

		#endregion
		#region Конструкторы

		internal DateLogsHashFile(HashedDateLogsDirectory container_logs_directory) {
			ContainerLogsDirectory = container_logs_directory;
			FileName = Path.Combine(ContainerLogsDirectory.FullFolderPath,
				ContainerLogsDirectory.FolderName + ".hash");
		}

		#endregion
		#region Методы

		/// <summary>
		/// Returns how many non-empty names were listed before the append, and throws without
		/// writing if any listed line begins with the new name, compared ignoring case.
		/// </summary>
		internal int addLogFile(string log_filename) {
			try {
				int filesCount = 0;
				mtx.WaitOne();

				try {
					using (FileStream fs = FileOperations.tryOpen(FileName, false, FileShare.Read, 10)) {
						Encoding encoding = Encoding.GetEncoding(1251);
						StreamReader reader = new StreamReader(fs, encoding);

						LogHashes.CheckStreamHash(fs);

						string currentLine = null;
						while ((currentLine = reader.ReadLine()) != null) {
							if (currentLine == string.Empty)
								continue;
							if (currentLine.StartsWith(log_filename, StringComparison.CurrentCultureIgnoreCase))
								throw new FileLogException(
									string.Format(Resources.obvezaFileAlreadyRegisteredException,
										log_filename, FileName));
							filesCount++;
						}

						// The reader has consumed the stream, so the position is moved to the end
						// explicitly before appending CR LF and the name; SetStreamHash then
						// covers the new line.
						fs.Seek(0, SeekOrigin.End);
						fs.WriteByte((byte)13);
						fs.WriteByte((byte)10);
						byte[] log_data = encoding.GetBytes(log_filename);
						fs.Write(log_data, 0, log_data.Length);

						LogHashes.SetStreamHash(fs);
					}

					return filesCount;
				}
				catch (FileNotFoundException ex) {
					throw new FileLogException(
						string.Format(Resources.obvezaDailyPrtclDescrFileNotFoundException, FileName), ex);
				}
				catch (DirectoryNotFoundException ex) {
					throw new FileLogException(
						string.Format(Resources.obvezaDailyPrtclDescrFileNotFoundException, FileName), ex);
				}
				catch (FileOperations.CannotOpenFileException ex) {
					throw new FileLogException(
						string.Format(Resources.obvezaDailyPrtclDescrFileUnaviableException, FileName), ex);
				}
			}
			finally {
				mtx.ReleaseMutex();
			}
		}

		internal string[] readLogFilesList() {
			List<string> result = new List<string>();

			try {
				mtx.WaitOne();

				try {
					using (FileStream _fs = FileOperations.tryOpen(FileName, true, FileShare.Read, 10)) {
						LogHashes.CheckStreamHash(_fs);
						StreamReader _reader = new StreamReader(_fs, encoding);

						// The content after the header starts with CR LF, so the first line read
						// is empty; it and any other blank lines are skipped.
						while (!_reader.EndOfStream) {
							string _currentLine = _reader.ReadLine();
							if (!string.IsNullOrEmpty(_currentLine))
								result.Add(_currentLine);
						}
					}

					return result.ToArray();
				}
				catch (FileNotFoundException ex) {
					throw new FileLogException(
						string.Format(Resources.obvezaDailyDescriptorNotFoundException, FileName), ex);
				}
				catch (DirectoryNotFoundException ex) {
					throw new FileLogException(
						string.Format(Resources.obvezaDailyDescriptorNotFoundException, FileName), ex);
				}
				catch (FileOperations.CannotOpenFileException ex) {
					throw new FileLogException(
						string.Format(Resources.obvezaDailyPrtclDescrFileUnaviableException, FileName), ex);
				}
			}
			catch (Exception ex) {
				// In MELNEMEX recovery state any failure, including the FileLogExceptions raised
				// above, is logged, and the names read so far are returned instead of the
				// exception.
				if (!LogHash.IsMELNEMEXRecoveryState)
					throw;
				ObvezaLog.Print(LogMsgTypes.Error, Resources.obvezaLogFindFileByDateCaption, ex.Message);
				return result.ToArray();
			}
			finally {
				mtx.ReleaseMutex();
			}
		}

		internal void AddLogToHashForToday(bool exception_if_absent) {
			if (!ContainerLogsDirectory.IsTodayFolder)
				return;
			try {
				mtx.WaitOne();
				// Only today's folder is touched; a missing list is an error only when
				// exception_if_absent is set, otherwise the list is simply recreated.
				if (!File.Exists(FileName) & exception_if_absent)
					throw new FileLogException(string.Format(Resources.obvezaLogPrtclDescrNotFoundException, FileName));

				// Replaces the whole list with just the current log file's name.
				createFileForToday();
			}
			finally {
				mtx.ReleaseMutex();
			}
		}

		internal void createForToday() {
			try {
				mtx.WaitOne();
				createFileForToday();
			}
			finally {
				mtx.ReleaseMutex();
			}
		}

		private void createFileForToday() {
			if (!ContainerLogsDirectory.IsTodayFolder)
				return;

			createFile(Path.GetFileName(ObvezaLog.LogFileName));
		}

		/// <summary>
		/// Creates or truncates the file and writes only the hash header, giving an empty list;
		/// CreateFolder calls it when a day folder lacks its list.
		/// </summary>
		internal void createFile() {
			using (FileStream _fs = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
				LogHashes.SetStreamHash(_fs);
		}

		/// <summary>
		/// Starting from an empty file, the first SetStreamHash hashes nothing and writes the
		/// 32-byte header at offset 0. CR LF and the name follow at offset 32, and the second
		/// SetStreamHash rehashes from offset 32 and overwrites the header.
		/// </summary>
		private void createFile(string newFile) {
			try {
				using (File.Create(FileName)) { }

				using (FileStream _fs = FileOperations.tryOpen(FileName, false, FileShare.Read, 10)) {
					LogHashes.SetStreamHash(_fs);

					_fs.WriteByte((byte)13);
					_fs.WriteByte((byte)10);
					byte[] _data = encoding.GetBytes(newFile);
					_fs.Write(_data, 0, _data.Length);

					LogHashes.SetStreamHash(_fs);
				}
			}
			catch (DirectoryNotFoundException ex) {
				throw new FileLogException(
					string.Format(Resources.obvezaLogsFolderNotExistsException, FileName), ex);
			}
			catch (FileOperations.CannotOpenFileException ex) {
				throw new FileLogException(
					string.Format(Resources.obvezaPrtclDescrFileUnaviableException, FileName), ex);
			}
		}

		#endregion
	}
}
