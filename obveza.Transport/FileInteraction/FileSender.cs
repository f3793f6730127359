/*
 * Writes outgoing messages as files into a folder given by a file URI, optionally under SubFolder.
 * Put resolves the target path and refuses names that escape the folder. Depending on Overwrite,
 * it then either replaces an existing file or picks the next free name. It writes the data from
 * memory or copies it from a source file. IO failures become NotEnoughSpaceException when disk
 * space is short.
 */
using obveza.Logs;
using obveza.Tools;
using System;
using System.IO;
using System.Threading;

namespace obveza.Transport.FileInteraction {
	/// <summary>
	/// Файловый отправитель
	/// </summary>
	public class FileSender : AMessageSender {
		private readonly DirectoryInfo DestinationFolderInfo;
		/// <summary>
		/// This is false unless SetOverwriteFile sets it.
		/// </summary>
		public Boolean Overwrite {
			get;
			private set;
		}

		/// <summary>
		/// A relative path under the destination folder, which Put creates on demand.
		/// </summary>
		public string SubFolder {
			get; 
			set;
		}

		public FileSender(string folder_uri)
			: base(folder_uri) {
			Uri uri = new Uri(UriSource);
			if (uri.Scheme.ToUpper() != "FILE") {
				throw new TransportException("Неверное использование " + UriSource);
			}
			DestinationFolderInfo = new System.IO.DirectoryInfo(uri.LocalPath);
			if (!DestinationFolderInfo.Exists) {
				throw new TransportException("Не найден каталог " + UriSource);
			}
		}

		public void SetOverwriteFile(bool overwrite) {
			Overwrite = overwrite;
		}

		public override ASendResult Put(AOutcomingMessage item) {
			FileSendResult res = new FileSendResult();
			if (!DestinationFolderInfo.Exists) {
				throw new TransportException("Не найден каталог " + UriSource);
			}

			// Id names the source file to read when Data is null. An empty Id is replaced by a
			// random 32-hex-digit name.
			string srcFileName = item.Id;
			if (string.IsNullOrEmpty(srcFileName)) {
				srcFileName = Guid.NewGuid().ToString("N");
			}

			string fullDestFolder = DestinationFolderInfo.FullName;
			if (!string.IsNullOrEmpty(SubFolder)) {
				fullDestFolder = Path.Combine(fullDestFolder, SubFolder);
				if (!Directory.Exists(fullDestFolder)) {
					Directory.CreateDirectory(fullDestFolder);
				}
			}
			// item.Filename must resolve inside the target folder. A name such as ..\x throws
			// TransportException.
			string dstFileName = CombineInsideFolder(fullDestFolder, item.Filename);
			if (File.Exists(dstFileName)) {
				if (Overwrite) {
					res.Msg = string.Format("Файл {0} будет перезаписан.", dstFileName);
					// Overwrite mode deletes the old file first, which can block for several
					// seconds.
					DeleteExistingFile(dstFileName);
				} else {
					string nextfileName = FileOperations.GetNextFileName(dstFileName);
					res.Msg = string.Format("Файл {0} уже существует. Новое имя файла: {1}", dstFileName, Path.GetFileName(nextfileName));
					dstFileName = nextfileName;
				}
			}
			long fileSize = 0;
			try {
				if (item.Data == null) {
					// The source size is taken before copying so that the space check below can
					// use it.
					fileSize = new FileInfo(srcFileName).Length;
					WriteOrCopyFromItem(item, srcFileName, dstFileName);
				} else {
					fileSize = item.Data.Length;
					WriteFromStream(new MemoryStream(item.Data), dstFileName);
				}
			} catch (IOException e) {
				// An IOException becomes NotEnoughSpaceException only when the disk lacks room for
				// fileSize bytes. Any other IO error is rethrown unchanged.
				if (!ComputerInformation.IsEnoughSpace(dstFileName, fileSize))
					throw new NotEnoughSpaceException(e);
				throw;
			}
			// A missing file after writing is only logged, and Put still reports success.
			if (!File.Exists(dstFileName)) {
				ObvezaLog.Print(LogMsgTypes.Trace, "Трассировка", "Файл не попал в нужную директорию");
			}

			res.Processed = true;
			return res;
		}

		private static string CombineInsideFolder(string folder, string fileName) {
			// The trailing separator matters for the prefix test. For example, C:\out becomes
			// C:\out\, so C:\outer\a is not accepted as inside. The comparison ignores case.
			string basePath = Path.GetFullPath(folder);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
				basePath += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
			if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) {
				throw new TransportException("Недопустимое имя файла " + fileName);
			}
			return fullPath;
		}

		private void WriteOrCopyFromItem(AOutcomingMessage item, string srcFileName, string dstFilename) {
			if (item.DataInFile) {
				//передача данных файлом
				FileIoPatched.Copy(srcFileName, dstFilename, true);
			}
			else {
				//передача данных без файла, пусть и временного
				File.WriteAllBytes(dstFilename, item.Data);
			}

		}

		private void WriteFromStream(MemoryStream stream, string dstFilename) {
			// FileMode.Create truncates any existing file, and FileShare.None blocks other opens
			// while the write is in progress.
			using (FileStream fileStream = new FileStream(dstFilename, FileMode.Create, FileAccess.ReadWrite, FileShare.None)) {
				stream.WriteTo(fileStream);
				fileStream.Flush();
			}
		}

		private void DeleteExistingFile(string filename) {
			const int deleteAttemptCount = 3;
			if (!File.Exists(filename))
				return;
			// Waits three seconds and checks again, so a file removed meanwhile needs no delete.
			// Otherwise it makes up to three attempts, half a second apart, and rethrows the last
			// failure as TransportException.
			Thread.Sleep(3000);
			if (!File.Exists(filename))
				return;

			for (int attempt = 0; attempt < deleteAttemptCount; attempt++) {
				try {
					File.Delete(filename);
					break;
				} catch (Exception e) {
					string msg = string.Format("delExistFile. Ошибка удаления файла {0}:\n{1}", filename, e.Message);
					if (attempt == deleteAttemptCount - 1) {
						throw new TransportException(msg, e);
					}
					Thread.Sleep(500);
				}
			}
		}

		/// <summary>
		/// закрытие записи файла
		/// </summary>
		public override void Close() {
		}


	}
}
