/*
 * Treats a local folder, given by a file URI, as a message source. The browse method lists
 * top-level files, skips names beginning with a dot, and orders them oldest first. The getData
 * method reads a listed file's bytes, retrying on IO errors, and Delete removes the file with
 * retries. The FileInfo stored in each SourceItem's Object links these calls, so getData and
 * Delete expect items produced by browse.
 */
using obveza.Logs;
using System;
using System.Collections.Generic;
using System.Threading;

namespace obveza.Transport.FileInteraction {
	/// <summary>
	/// Файловый приемник
	/// </summary>
	public class FileReceiver : ABufferedMessageReceiver {
		private readonly System.IO.DirectoryInfo SourceDirectory;

		public FileReceiver(string folder_uri)
			: base(folder_uri) {
			// Only file-scheme URIs are accepted, compared case-insensitively through ToUpper.
			Uri uri = new Uri(UriSource);
			if (uri.Scheme.ToUpper() != "FILE") {
				throw new TransportException("Неверное использование " + UriSource);
			}
			SourceDirectory = new System.IO.DirectoryInfo(uri.LocalPath);
			if (!SourceDirectory.Exists) {
				throw new TransportException("Не найден каталог " + UriSource);
			}
		}

		public override List<SourceItem> browse() {
			// получение файловой информации обо всех файлах в каталоге источника
			var list = new List<SourceItem>();
			// The folder is checked again because it can disappear after construction.
			if (!SourceDirectory.Exists) {
				throw new TransportException("Не найден каталог " + UriSource);
			}
			System.IO.FileInfo[] files = SourceDirectory.GetFiles("*.*", System.IO.SearchOption.TopDirectoryOnly);
			// Files are ordered by creation time, then by last-write time, then by name, so older
			// files come first whatever their names.
			Array.Sort(files, CompareFileInfoByTime);
			foreach (var item in files) {
				if ((item.Name)[0] != '.') {
					SourceItem i = new SourceItem(item);
					list.Add(i);
				}
			}
			return list;
		}

		public override GetMessageDataResult getData(SourceItem item) {
			GetMessageDataResult result = new GetMessageDataResult();
			System.IO.FileInfo fi = (System.IO.FileInfo)item.Object;
			// A file removed since browse yields a result with DataRead false and no data.
			if (fi.Exists) {
				// Id and Filename are both reset to the bare file name, without its directory.
				item.Id = item.Filename = fi.Name;
				readBytes(fi.FullName, out var bytes);
				item.Data = bytes;
				result.DataRead = true;
			}
			return result;
		}

		private void readBytes(string filename, out byte[] data) {
			data = null;
			// Up to three reads, half a second apart. The third IOException is rethrown wrapped in
			// TransportException, and other exceptions pass through at once.
			for (int attempt = 1; attempt <= 3; attempt++) {
				try {
					data = System.IO.File.ReadAllBytes(filename);
					break;
				} catch (System.IO.IOException e) {
					//при переносе и записи данных по сети возникают ситуации, когда выгружаемый файл недоступен для чтения, но 
					// доступнен для удаления
					ObvezaLog.Print(LogMsgTypes.Error, "Чтение данных из файла", "Не удалось прочитать файл " + filename);
					if (attempt == 3) {
						throw new TransportException("TFileSource.readBytes", e);
					}
					Thread.Sleep(500);
				}
			}
		}

		public override void Delete(SourceItem item) {
			// удаление файла из источника с ожиданием успешного завершения
			System.IO.FileInfo fi = (System.IO.FileInfo)item.Object;
			// A file that is already gone counts as deleted.
			if (System.IO.File.Exists(fi.FullName)) {
				// Six delete attempts in all. Trace: failures drop the counter 5→4→3→2→1→0 with a
				// half-second sleep each, and the sixth failure sees 0 and throws.
				int attemptCount = 5;
				do {
					try {
						System.IO.File.Delete(fi.FullName);
						break;
					} catch (Exception e) {
						if (attemptCount-- > 0) {
							Thread.Sleep(500);
						} else {
							throw new TransportException("TFileSource.Delete", e);
						}
					}
				} while (attemptCount >= 0);
			}
		}

		// решение проблемы более нового файла, у которого устаревшее имя
		internal int CompareFileInfoByTime(System.IO.FileInfo file1, System.IO.FileInfo file2) {
			int result = DateTime.Compare(file1.CreationTimeUtc, file2.CreationTimeUtc);
			if (result == 0) {
				result = DateTime.Compare(file1.LastWriteTimeUtc, file2.LastWriteTimeUtc);
			}
			if (result == 0) {
				result = string.Compare(file1.Name, file2.Name);
			}
			return result;
		}

		/// <summary>
		/// Nothing is held open between calls, so there is nothing to release.
		/// </summary>
		public override void Close() {
		}
	}
}
