/*
 * Creates and deletes day logs while keeping two hash-protected indexes in step: the central list
 * of per-day counters and each day folder's list of file names. Creating a log raises today's
 * counter, records the new name in the day list and only then creates the file. Deletions drop the
 * matching index entries before removing files.
 */
using System;
using System.IO;

using obveza.Tools;

using obveza.Logs.Properties;

namespace obveza.Logs
{
	/// <summary>
	/// Центральный каталог, содержащий протоколы вида hashed.
	/// Созданный в этом каталоге протокол будет доступен для проверки на целостность.
	/// <seealso cref="obveza.Logs.DateLogsHashFile"/>
	/// <seealso cref="obveza.Logs.LogHashes"/>
	/// 
	/// Центральный каталог содержит файл MainLogsHashFile со списком LogsCounter - кол-ства
	/// протоколов в конкретном дне.
	/// <seealso cref="obveza.Logs.MainLogsHashFile"/>
	/// <seealso cref="obveza.Logs.LogsCounter"/>
	/// </summary>
	public class HashedMainLogsDirectory : MainLogsDirectory
	{
		private MainLogsHashFile HashFile;

		/// <summary>
		/// Loads the central hash file on first use; CreateLogFile replaces it with a freshly
		/// loaded one.
		/// </summary>
		private MainLogsHashFile GetHashFile() {
			if (HashFile == null)
				HashFile = new MainLogsHashFile(true);
			return HashFile;
		}

		public HashedMainLogsDirectory(string logs_directory_root) : base(logs_directory_root) { }

		internal override string CreateLogFile() {
			LogWriter writer = null;
			try {
				HashedDateLogsDirectory date_logs_directory = new HashedDateLogsDirectory(DateTime.Now.ToString("yyyyMMdd"));
				HashFile = new MainLogsHashFile(true);

				// A value of -1 means there is no counter for today yet, so the counter is seeded
				// from the log files already on disk: with two found, the new file gets number 3.
				int date_counter = HashFile.CounterForToday;
				if (date_counter == -1) {
					date_logs_directory.CreateFolder();
					date_counter = (int)date_logs_directory.CountLogFiles();
				}
				else if (!date_logs_directory.IsFolderExists()) {
					// A counter without its folder is an error, except in MELNEMEX recovery state,
					// where the folder is recreated.
					if (!LogHash.IsMELNEMEXRecoveryState)
						throw new FileLogException(string.Format(Resources.obvezaLogsFolderNotExistsException, date_logs_directory.FolderName));
					else
						date_logs_directory.CreateFolder();
				}

				// The setter writes the whole counter list back to the central file before the
				// name is added to the day list.
				HashFile.CounterForToday = ++date_counter;

				string file_name = MakeLogName(date_logs_directory, date_counter);
				string full_filename = Path.Combine(date_logs_directory.FullFolderPath, file_name);

				date_logs_directory.AddLogToHash(file_name);

				writer = new LogWriter();
				writer.Open(full_filename);

				return full_filename;
			}
			finally {
				if (writer != null)
					writer.Close();
			}
		}

		/// <summary>
		/// Rewrites today's list so it holds only the current log, then deletes today's other
		/// files; the list must exist unless in recovery state.
		/// </summary>
		public override void DeleteDateLogsForToday(DateLogsDirectory date_logs_directory) {
			(date_logs_directory as HashedDateLogsDirectory).AddLogToHashForToday(!LogHash.IsMELNEMEXRecoveryState);
			date_logs_directory.DeleteFilesForToday();
		}

		public override void DeleteDateFolder(DateLogsDirectory date_logs_directory) {
			try {
				mtx.WaitOne();
				// The day's counter is removed before the folder is deleted, under the mutex
				// shared with HillLogHash.
				GetHashFile().DeleteHashLines(delegate(string date) { return date == date_logs_directory.FolderName; });

				date_logs_directory.DeleteFolder();
			}
			finally {
				mtx.ReleaseMutex();
			}
		}

		public System.Collections.Generic.IEnumerable<LogsCounter> GetDateRecordCounters() {
			return GetHashFile().GetCounters();
		}

		public void CheckHashAllLogs() {
			DirectoryHashChecker.CheckHashAllLogs(GetHashFile());
		}

		public bool HillLogHash(System.Collections.Generic.List<string> di) {
			try
			{
				mtx.WaitOne();
				// Keeps only counters whose date appears in di; any failure returns false.
				GetHashFile().DeleteHashLines(delegate (string date) { return !di.Contains(date); });
				return true;
			}
			catch { return false; }
			finally
			{
				mtx.ReleaseMutex();
			}
		}
	}
}
