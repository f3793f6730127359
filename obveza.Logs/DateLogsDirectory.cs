using System;
using System.IO;
using System.Linq;

using obveza.Logs.Properties;

namespace obveza.Logs
{
	/// <summary>
	/// Базовый класс для каталогов c датами.
	/// Отвечает за CRUD с каталогами с датами.
	/// Формат каталогов с датами : yyyyMMdd
	/// </summary>
	public abstract class DateLogsDirectory
	{
		/// <summary>
		/// One lock shared by every date folder instance, so counting, listing and creating folders
		/// never interleave across days.
		/// </summary>
		protected static readonly object DirectoriesLock = new object();

		#region Свойства

		/// <summary>
		/// Текущая дата в формате yyyyMMdd используемая как имя каталога.
		/// </summary>
		public static string TodayFolderName => DateTime.Today.ToString("yyyyMMdd");

		/// <summary>
		/// Является ли переданный каталог текущим.
		/// </summary>
		/// <param name="yyyyMMdd">Расматриваемая переменная имени каталога.</param>
		public static bool IsTodayFolderName(string yyyyMMdd) => yyyyMMdd == TodayFolderName;

		/// <summary>
		/// Является ли каталог текущим.
		/// </summary>
		public bool IsTodayFolder => IsTodayFolderName(FolderName);

		/// <summary>
		/// Имя каталога в формате yyyyMMdd.
		/// </summary>
		public string FolderName { get; protected set; }

		/// <summary>
		/// Полное имя каталога.
		/// </summary>
		public string FullFolderPath { get; }

		#endregion
		#region Конструкторы

		/// <summary>
		/// Базовый конструктор контейнера с датами.
		/// </summary>
		/// <param name="yyyyMMdd">Имя конкретного дня в формате yyyyMMdd.</param>
		protected DateLogsDirectory(string yyyyMMdd) {
			FolderName = yyyyMMdd;
			// The folder is resolved under the main logs root at construction; later changes to
			// that root do not move an existing instance.
			FullFolderPath = Path.Combine(ObvezaLog.MainLogsDirectory.FolderName, FolderName);
		}

		#endregion
		#region Методы

		/// <summary>
		/// Проверяет существует ли каталог. 
		/// </summary>
		/// <returns>true - каталог существует.</returns>
		public bool IsFolderExists() => Directory.Exists(FullFolderPath);

		/// <summary>
		/// Пытается создать каталог.
		/// </summary>
		/// <returns>Возвращает false, если каталог уже существует.</returns>
		internal abstract bool CreateFolder();

		/// <summary>
		/// Количество файлов (протоколов) в каталоге.
		/// </summary>
		public uint CountLogFiles() {
			lock (DirectoriesLock) {
				// The pattern matches only names of the form yyyyMMdd_MACHINE_NNN.log, so .hash
				// files and counters beyond three digits are not counted; a missing folder counts
				// as zero.
				return (IsFolderExists()
					? (uint)Directory.GetFiles(FullFolderPath, "????????_*_???.log", SearchOption.TopDirectoryOnly).Length
					: 0U);
			}
		}

		/// <summary>
		/// Список файлов (протоколов).
		/// </summary>
		/// <param name="exceptCurrent">Исключать текущий файл.</param>
		public string[] GetLogFiles(bool exceptCurrent) {
			lock (DirectoriesLock) {
				// Unlike CountLogFiles, this throws if the folder does not exist.
				string[] result = Directory.GetFiles(FullFolderPath, FolderName + "_*.log");
				// The current log file is excluded only when asked and only for today's folder;
				// other days return every match.
				return (!exceptCurrent || !IsTodayFolder)
					? result
					: result.Where(e => !e.Equals(ObvezaLog.LogFileName)).ToArray();
			}
		}

		internal void DeleteFolder() {
			if (Directory.Exists(FullFolderPath))
				Directory.Delete(FullFolderPath, true);
		}

		internal void DeleteFilesForToday() {
			// Today's files except the one currently in use are deleted; the removal is reported
			// even if the file had already vanished.
			foreach (string _fileName in GetLogFiles(true)) {
				if (File.Exists(_fileName))
					File.Delete(_fileName);
				ObvezaLog.PrintFileName(LogMsgTypes.Info,
					Resources.obvezaLogProtFileRemoveCaption, _fileName,
					Resources.obvezaLogProtFileRemoveDetails, _fileName);
			}
		}

		#endregion
	}
}
