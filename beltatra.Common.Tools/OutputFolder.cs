/*
 * Describes one output directory that may be split into numbered subfolders 1 to N, which
 * GetPathAndIncrement hands out in turn. When subfolders are enabled, the constructor creates them
 * up front.
 */
using System.IO;

namespace beltatra.Common.Tools
{
	/// <summary>
	/// Один каталог приема/передачи
	/// </summary>
	public sealed class OutputFolder
	{
		private const int START_SUBFOLDER = 1;

		/// <summary>
		/// This lock is static, so directory creation is serialised across all instances. The
		/// counter lock below is per instance.
		/// </summary>
		private static readonly object _dirLock = new object();

		private readonly int _amountsubfolder;

		/// <summary>
		/// Нумерация подпопки начинается с 1
		/// </summary>
		private int _currnumsubfolder;

		public OutputFolder(bool enablefolder, string folder)
			: this(enablefolder, folder, false, 2)
		{
		}

		public OutputFolder(bool enablefolder, string folder, bool enablesubfolder, int amountsubfolder)
		{
			IsEnabled = enablefolder;
			FolderName = folder;
			AreSubfoldersEnabled = enablesubfolder;
			_amountsubfolder = amountsubfolder;

			if (AreSubfoldersEnabled)
			{
				lock (_dirLock)
				{
					_amountsubfolder = amountsubfolder;
					FolderName = folder;

					// создаем каталоги
					_currnumsubfolder = START_SUBFOLDER;
					for (int i = START_SUBFOLDER; i <= _amountsubfolder; i++)
					{
						string path = Path.Combine(FolderName, i.ToString());
						if (!Directory.Exists(path))
							Directory.CreateDirectory(path);
					}
				}
			}
		}

		private readonly object _currentFolderNumberLock = new object();

		public bool IsEnabled { get; }
		public bool AreSubfoldersEnabled { get; }

		public string FolderName { get; }

		public string GetPathAndIncrement()
		{
			if (AreSubfoldersEnabled)
			{
				string parh;
				lock (_currentFolderNumberLock)
				{
					// Returns the current subfolder and then advances, wrapping after the last
					// one: with three subfolders, successive calls give 1, 2, 3, 1 and so on.
					parh = Path.Combine(FolderName, _currnumsubfolder.ToString());
					if (_currnumsubfolder < _amountsubfolder)
						_currnumsubfolder++;
					else
						_currnumsubfolder = START_SUBFOLDER;
				}
				return parh;
			}
			// Without subfolders, the base folder is returned every time.
			return FolderName;
		}
	}
}
