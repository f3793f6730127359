/*
 * Manages files named ErrorHash_<date>_<MACHINE>_<n>.log in the root logs folder, where n comes
 * from a per-process count of existing files of that kind. The count is cached after the first
 * directory scan and incremented on each creation, and getAll rescans and refreshes it.
 */
using System;
using System.IO;

namespace obveza.Logs
{
	public class ErrorHashFile
	{
		#region Свойства

		private static object ErrorHashesLock = new object();
		/// <summary>
		/// Stays null until the first scan; after that, Count returns this cached value without
		/// touching the disk.
		/// </summary>
		private static uint? CountValue = null;

		protected static uint Count {
			get {
				return CountValue ?? (uint)(getFiles().Length);
			}
			set {
				CountValue = value;
			}
		}

		public string FullFileName { get; protected set; }

		public string FileName => Path.GetFileName(FullFileName);

		#endregion
		#region Конструкторы

		protected ErrorHashFile(string filename) { FullFileName = filename; }

		#endregion
		#region Методы

		public static ErrorHashFile[] getAll() {
			lock (ErrorHashesLock) {
				string[] files = getFiles();
				ErrorHashFile[] result = new ErrorHashFile[files.Length];

				for (int i = 0; i < files.Length; i++)
					result[i] = new ErrorHashFile(files[i]);

				return result;
			}
		}

		public static bool exists() {
			lock (ErrorHashesLock) {
				return Count != 0;
			}
		}

		protected static string[] getFiles() {
			string[] files = Directory.GetFiles(ObvezaLog.MainLogsDirectory.FolderName, "ErrorHash_????????_*_???.log", SearchOption.TopDirectoryOnly);
			Count = (uint)files.Length;
			return files;
		}

		internal static string createFile() {
			lock (ErrorHashesLock) {
				LogWriter writer = null;

				try {
					// The index is the current count across all dates and starts at 0: with two
					// existing files the new one ends in _2.log, and Count then becomes 3.
					string fName = string.Format("ErrorHash_{0}_{1}_{2}.log", DateTime.Now.ToString("yyyyMMdd"), Environment.MachineName.ToUpper(), Count);
					string fullName = Path.Combine(ObvezaLog.MainLogsDirectory.FolderName, fName);
					writer = new LogWriter();
					writer.Open(fullName);
					Count++;

					return fullName;
				}
				finally {
					if (writer != null)
						writer.Close();
				}
			}
		}

		#endregion
	}
}
