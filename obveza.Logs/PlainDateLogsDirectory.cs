using System.IO;

namespace obveza.Logs
{
	/// <summary>
	/// Контейнер с датами.
	/// <seealso cref="obveza.Logs.PlainMainLogsDirectory"/>
	/// </summary>
	public class PlainDateLogsDirectory : DateLogsDirectory
	{
		#region Конструкторы

		/// <summary>
		/// Конструктор контейнера с датами.
		/// </summary>
		/// <param name="yyyyMMdd">Имя конкретного дня в формате yyyyMMdd</param>
		public PlainDateLogsDirectory(string yyyyMMdd) : base(yyyyMMdd) { }

		#endregion
		#region Методы

		internal override bool CreateFolder() {
			lock (DirectoriesLock) {
				if (!IsFolderExists()) {
					Directory.CreateDirectory(FullFolderPath);
					// Returns true only when this call created the folder.
					return true;
				}
				return false;
			}
		}

		#endregion
	}
}
