using System;
using System.IO;

using obveza.Logs.Properties;

namespace obveza.Logs
{
	/// <summary>
	/// Класс сохраняет протоколы в каталогах с именами по дням в формате "yyyyMMdd"
	/// без проверки их целостности.
	/// Используйте HashedMainLogsDirectory, если нужно проверять все протоколы.
	/// </summary>
	public class PlainMainLogsDirectory : MainLogsDirectory
	{
		public PlainMainLogsDirectory(string logs_directory_root) : base(logs_directory_root) { }

		/// <summary>
		/// Создаёт файл для записи протоколов.
		/// </summary>
		/// <returns>Полное имя созданного файла для записи протоколов.</returns>
		internal override string CreateLogFile() {
			LogWriter writer = null;
			try {
				var date_logs_directory = new PlainDateLogsDirectory(DateTime.Now.ToString("yyyyMMdd"));
				date_logs_directory.CreateFolder();

				// Numbering follows the count of matching files, so after a deletion of earlier
				// files a number can repeat.
				var counter = (int)date_logs_directory.CountLogFiles()+1;

				var file_name = Path.Combine(date_logs_directory.FullFolderPath, MakeLogName(date_logs_directory, counter));

				writer = new LogWriter();
				// The writer is opened only to create the file and is closed in finally; the
				// caller writes later by name.
				writer.Open(file_name);

				return file_name;
			}
			finally {
				if (writer != null)
					writer.Close();
			}
		}

		public override void DeleteDateLogsForToday(DateLogsDirectory date_logs_directory) {
			date_logs_directory.DeleteFilesForToday();
		}

		public override void DeleteDateFolder(DateLogsDirectory date_logs_directory) {
			try {
				mtx.WaitOne();
				date_logs_directory.DeleteFolder();
			}
			finally {
				mtx.ReleaseMutex();
			}
		}
	}
}
