/*
 * Base for the root logs folder. Subclasses create the file for a new log and delete a day's logs
 * or folder, and all of them name files through MakeLogName.
 */
using System;
using System.Threading;

namespace obveza.Logs
{
	/// <summary>
	/// Базовый каталог для хранения протоколов.
	/// Каталог в котором имеются каталоги, с именами из текущего числа.
	/// </summary>
	public abstract class MainLogsDirectory
	{
		#region Свойства

		public string FolderName { get; protected set; }

		#endregion
		#region Конструкторы

		protected MainLogsDirectory(string logs_directory_root) {
			FolderName = logs_directory_root;
		}

		/// <summary>
		/// Builds &lt;day folder&gt;_&lt;MACHINE&gt;_&lt;counter&gt;.log; for example, counter 3
		/// gives a name ending in _3.log.
		/// </summary>
		protected string MakeLogName(DateLogsDirectory date_logs_directory, int logs_counter) {
			return string.Format("{0}_{1}_{2}.log", date_logs_directory.FolderName,
				_machineNameUpperCase, logs_counter);
		}

		#endregion
		#region Методы

		internal abstract string CreateLogFile();
		public abstract void DeleteDateLogsForToday(DateLogsDirectory date_logs_directory);
		public abstract void DeleteDateFolder(DateLogsDirectory date_logs_directory);

		#endregion

		private static readonly string _machineNameUpperCase = Environment.MachineName.ToUpper();
		/// <summary>
		/// Static, so one process-local mutex serializes the folder deletions of both subclasses.
		/// </summary>
		protected static readonly Mutex mtx = new Mutex();
	}
}
