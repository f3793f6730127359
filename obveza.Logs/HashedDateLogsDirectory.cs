using System;
using System.IO;

namespace obveza.Logs
{
	/// <summary>
	/// Каталог с датами и файлом со списком имён файлов протоколов.
	/// </summary>
	public class HashedDateLogsDirectory : DateLogsDirectory
	{
		/// <summary>
		/// Имя файла со списком имён файлов протоколов за день.
		/// </summary>
		public string HashName => HashFile.FileName;

		/// <summary>
		/// Файл со списком имён файлов протоколов за день.
		/// </summary>
		protected DateLogsHashFile HashFile { get; set; }

		#region Конструкторы

		/// <summary>
		/// Конструктор контейнера с датой и её файлом со списком имён файлов протоколов.
		/// </summary>
		/// <param name="yyyyMMdd">Имя дня в формате yyyyMMdd протокола.</param>
		public HashedDateLogsDirectory(string yyyyMMdd) : base(yyyyMMdd) {
			// The hash file path depends on FullFolderPath, so it must be built after the base
			// constructor has run.
			HashFile = new DateLogsHashFile(this);
		}

		#endregion
		#region Методы

		internal override bool CreateFolder() {
			bool result = false;
			lock (DirectoriesLock) {
				if (!IsFolderExists()) {
					Directory.CreateDirectory(FullFolderPath);
					result = true;
				}
				// The hash file is created even for an existing folder if it is missing, without
				// replacing an existing one.
				if (!File.Exists(HashFile.FileName))
					HashFile.createFile();
				return result;
			}
		}

		#region Файл со списком файлов протоколов за день

		/// <summary>
		/// Возвращает список файлов протоколов из файла с их именами в день Date.
		/// </summary>
		public string[] GetLogFilesFromHash() {
			lock (DirectoriesLock) {
				return HashFile.readLogFilesList();
			}
		}

		internal void AddLogToHash(string fName) {
			try { HashFile.addLogFile(fName); }
			catch (Exception ex) {
				// In recovery mode a failed registration is only logged and log creation goes on.
				if (!LogHash.IsMELNEMEXRecoveryState)
					throw;
				ObvezaLog.Print(LogMsgTypes.Error, Properties.Resources.obvezaLogErrorCaption, ex.Message);
			}
		}

		public void CreateHashForToday() {
			lock (DirectoriesLock) {
				HashFile.createForToday();
			}
		}

		public void AddLogToHashForToday(bool exception_if_absent) {
			lock (DirectoriesLock) {
				HashFile.AddLogToHashForToday(exception_if_absent);
			}
		}

		#endregion

		#endregion
	}
}
