using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using obveza.Common.Ui.Forms;

using obveza.Tools;

using obveza.Logs.Properties;

namespace obveza.Logs
{
	/// <summary>
	/// Центральный файл-хэш со списком счётчиков.
	/// <see cref="obveza.Logs.LogsCounter"/>.
	/// </summary>
	public class MainLogsHashFile
	{
		private static readonly Object HashLock = new object();

		public static readonly Encoding Win1251_Encoding = Encoding.GetEncoding(1251);

		#region Свойства

		/// <summary>
		/// Полное имя центрального файла-хэша со списком счётчиков.
		/// </summary>
		public static string FileName {
			get { return Path.Combine(ObvezaLog.MainLogsDirectory.FolderName, "log.hash"); }
		}

		private static string FileNameCopy {
			get { return Path.Combine(ObvezaLog.MainLogsDirectory.FolderName, "log.hashcopy"); }
		}

		private static bool IsRecoveryState {
			// Any command line containing "logrecovery" in any case enables this state.
			get { return (Environment.CommandLine.ToLower().Contains("logrecovery")); }
		}

		private static bool IsLogInitState {
			get { return (Environment.CommandLine.ToLower().Contains("loginit")); }
		}

		/// <summary>
		/// Номер последнего для текущего дня протокола в имени протокола.
		/// Если -1 значит ещё не создавался протокол, т.е. счётчик за текущий день отсутствует.
		/// </summary>
		internal int CounterForToday {
			get {
				lock (HashLock) {
					LogsCounter _counter;
					// The key is the local date, so a day change between get and set moves the
					// counter to the new day.
					if (!LogCounters.TryGetValue(DateTime.Now.ToString("yyyyMMdd"), out _counter))
						return -1;
					return _counter.Value;
				}
			}
			set {
				lock (HashLock) {
					LogsCounter _counter = new LogsCounter(DateTime.Now.ToString("yyyyMMdd"), value);
					LogCounters[_counter.Date] = _counter;
					// Each assignment rewrites the whole counter file with its header hash.
					SaveCounters();
				}
			}
		}

		#endregion
		#region Конструкторы

		/// <summary>
		/// Конструктор центрального файла-хэша. В нём группируются протоколы.
		/// <seealso cref="MainLogsHashFile"/>.
		/// </summary>
		/// <param name="check_file_existing">Проверять или нет файл на наличие.</param>
		public MainLogsHashFile(bool check_file_existing) {
			lock (HashLock) {
				// Existence is enforced only outside init, recovery and MELNEMEX recovery states;
				// otherwise a missing file is created empty.
				LoadCounters(check_file_existing && !IsLogInitState && !IsRecoveryState &&
					!LogHash.IsMELNEMEXRecoveryState);
			}
		}

		#endregion
		#region Методы

		/// <summary>
		/// Возвращает таблицу с данными о кол-ве протоколов в каждом дне.
		/// Опираемся на первоначальный хэш, считанный на момент инициализации
		/// приложения, таким образом в таблице могут отсутствовать протоколы, исчезнувшие
		/// в работе приложения.
		/// </summary>
		/// <returns>Список элементов LogsCounter.</returns>
		public IEnumerable<LogsCounter> GetCounters() {
			List<LogsCounter> result = new List<LogsCounter>();
			lock (HashLock) {
				result.AddRange(LogCounters.Values);
			}

			return result;
		}

		/// <summary>
		/// Загружает хэш-файл в массив в ОЗУ
		/// </summary>
		private void LoadCounters(bool hash_must_exist) {
			try {
				using (FileStream _fs = OpenHashFile(hash_must_exist)) {
					_fs.Seek(32, SeekOrigin.Begin); // Пропускаем хеш
					// A trailing incomplete record stops the loop silently; later duplicates of a
					// date overwrite earlier ones.
					while (_fs.Position != _fs.Length) {
						LogsCounter _tmpCounter = new LogsCounter();
						if (!_tmpCounter.read(_fs))
							break;

						LogCounters[_tmpCounter.Date] = _tmpCounter;
					}
				}
			}
			catch (FileOperations.CannotOpenFileException ex) {
				throw new FileLogException(
					string.Format(Resources.obvezaLogPrtclDescrNotFoundException, FileName), ex);
			}
		}

		/// <summary>
		/// Сохраняет хэш-файл для журнала.
		/// </summary>
		private void SaveCounters() {
			using (FileStream _fs = OpenHashFile(false)) {
				_fs.Seek(32, SeekOrigin.Begin); // Пропускаем хеш
				// Records are written over the old content without truncation, so a file left
				// longer by earlier data keeps trailing bytes, which the hash also covers.
				foreach (KeyValuePair<string, LogsCounter> _pair in LogCounters)
					_pair.Value.write(_fs);
				LogHashes.SetStreamHash(_fs);
			}
		}

		private static FileStream OpenHashFile(bool must_exist) {
			if (!Exists(must_exist))
				using (File.Create(FileName)) { }

			FileStream _fs = FileOperations.tryOpen(FileName, false, FileShare.Read, 10);
			// A new empty file gets a header hash; an empty file where one must exist is an error.
			if (_fs.Length > 0)
				LogHashes.CheckStreamHash(_fs);
			else {
				if (must_exist)
					throw new FileLogException(Resources.obvezaLogPrtclDescrIsEmptyException);
				LogHashes.SetStreamHash(_fs);
			}
			return _fs;
		}

		private static bool Exists(bool message_if_not) {
			if (File.Exists(FileName))
				return true;

			if (message_if_not) {
				// A message box is shown before throwing, so this path needs an interactive
				// session.
				MsgBox.Show(string.Format(Resources.obvezaLogPrtclDescrNotFoundException, FileName), Resources.obvezaLogErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				throw new FileLogException(string.Format(Resources.obvezaLogPrtclDescrNotFoundException, FileName));
			}
			return false;
		}

		internal delegate bool NeedToDeleteLine(string line);

		internal void DeleteHashLines(NeedToDeleteLine need_to_delete) {
			try {
				using (FileStream rstream = FileOperations.tryOpen(FileName, true, FileShare.Read, 10)) {
					LogHashes.CheckStreamHash(rstream);
					using (FileStream wstream = new FileStream(FileNameCopy, FileMode.Create,
						FileAccess.ReadWrite, FileShare.None)) {
						LogHashes.SetStreamHash(wstream);

						// Same 14-byte record layout as LogsCounter: date at offset 2, counter
						// after it.
						byte[] buff = new byte[14];
						while (rstream.Position != rstream.Length) {
							if (rstream.Read(buff, 0, buff.Length) != buff.Length)
								break;

							string fDate = Win1251_Encoding.GetString(buff, 2, 8);
							// Kept records are copied unchanged; removed ones are dropped from
							// memory too.
							if (!need_to_delete(fDate))
								wstream.Write(buff, 0, buff.Length);
							else lock (HashLock) {
									LogCounters.Remove(fDate);
								}
						}
						LogHashes.SetStreamHash(wstream);
					}
				}

				// Delete then move is not atomic: a failure between them leaves only the copy
				// file.
				File.Delete(FileName);
				File.Move(FileNameCopy, FileName);
			}
			catch (FileNotFoundException ex) {
				throw new FileLogException(
					string.Format(
						Resources.obvezaLogPrtclDescrNotFoundException,
						FileName), ex);
			}
			catch (DirectoryNotFoundException ex) {
				throw new FileLogException(
					string.Format(
						Resources.obvezaLogPrtclDescrNotFoundException,
						FileName), ex);
			}
			catch (FileOperations.CannotOpenFileException ex) {
				throw new FileLogException(
					string.Format(
						Resources.obvezaLogPrtclDescrUnaviableException,
						FileName), ex);
			}
		}

		/// <summary>
		/// Keyed by yyyyMMdd date; one counter per day.
		/// </summary>
		private readonly Dictionary<string, LogsCounter> LogCounters = new Dictionary<string, LogsCounter>();
		#endregion
	}
}
