/*
 * Protects a file with a hash header: its first 32 bytes hold the HashProxy hash of everything
 * after them. CheckStreamHash verifies the header and leaves the stream at offset 32, ready for
 * reading records. SetStreamHash recomputes the hash over the content and rewrites the header, so
 * it must follow every change. Stream and hashing failures are rethrown as FileLogException naming
 * the file.
 */
using System;
using System.IO;
using System.Text;

using obveza.Sign;
using obveza.Tools;

using obveza.Logs.Properties;

namespace obveza.Logs
{
	public static class LogHashes
	{
		#region Репликация функций из obvezaCrypt.dll

		/// <summary>
		/// Opens the file read-only while allowing other writers, verifies it from its start, and
		/// passes the computed hash back in hashCalc.
		/// </summary>
		public static bool CheckHash(string fileName, ref byte[] hashCalc) {
			using (FileStream _fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				return CheckHash(_fs, out hashCalc);
		}

		private static bool CheckHash(FileStream fileStream, out byte[] hashCalc) {
			byte[] _hashFromFile = new byte[32];
			int _readHashSize;

			try { _readHashSize = fileStream.Read(_hashFromFile, 0, _hashFromFile.Length); }
			catch (Exception ex) {
				throw new FileLogException(
					string.Format(Resources.obvezaLogCannotReadFileHash,
						fileStream.Name), ex);
			}
			// A file shorter than the header cannot be verified and is reported as unreadable
			// rather than as mismatched.
			if (_readHashSize != 32)
				throw new FileLogException(
					string.Format(Resources.obvezaLogCannotReadFileHash,
						fileStream.Name));

			// Hashing starts right after the 32 header bytes just read.
			hashCalc = ComputeStreamHash(fileStream);
			return HashProxy.CompareHash(_hashFromFile, hashCalc);
		}

		private static byte[] ComputeStreamHash(FileStream fileStream) {
			try { return HashProxy.HashStream(fileStream); }
			catch (Exception ex) {
				throw new FileLogException(
					string.Format(Resources.obvezaLogUnableToComputeFileHash,
						fileStream.Name), ex);
			}
		}

		private static void SeekStream(FileStream fileStream, long offset) {
			try { fileStream.Seek(offset, SeekOrigin.Begin); }
			catch (Exception ex) {
				throw new FileLogException(
					string.Format(Resources.obvezaLogFileSeekError,
						fileStream.Name, offset),
					ex);
			}
		}

		/// <summary>
		/// Вычисляет и проверяет хэш текущего файла.
		/// Файл начинается с 32 байтов хэша остального содержимого.
		/// </summary>
		/// <param name="fileStream">Открытый на чтение и запись файл с хешем.</param>
		/// <exception cref="FileLogException">Нарушена целостность файла.</exception>
		internal static void CheckStreamHash(FileStream fileStream) {
			byte[] _hashCalc;
			SeekStream(fileStream, 0);
			// On a mismatch the message carries the computed hash in hex for comparison.
			if (!CheckHash(fileStream, out _hashCalc))
				throw new FileLogException(
					string.Format(Resources.obvezaLogFileIntegrityViolated,
						fileStream.Name,
						HashToHexString(_hashCalc))
					);

			SeekStream(fileStream, 32);
		}

		/// <summary>
		/// Вычисляет хэш содержимого файла после первых 32 байтов
		/// и записывает его в первые 32 байта файла.
		/// </summary>
		/// <param name="fileStream">Открытый потоком на запись файл с хешем.</param>
		internal static void SetStreamHash(FileStream fileStream) {
			// A file shorter than 32 bytes, such as a freshly created empty one, has no header
			// yet; its hash is taken without seeking and written at offset 0 to create the header.
			if (fileStream.Length >= 32)
				SeekStream(fileStream, 32);

			byte[] _data = ComputeStreamHash(fileStream);
			SeekStream(fileStream, 0);

			try { fileStream.Write(_data, 0, _data.Length); }
			catch (Exception ex) {
				throw new FileLogException(
					string.Format(Resources.obvezaLogFileHashWiteError,
						fileStream.Name),
					ex);
			}
		}

		/// <summary>
		/// Writes two uppercase hex digits per byte, separated by single spaces: {0x0A, 0xFF} gives
		/// "0A FF".
		/// </summary>
		public static string HashToHexString(byte[] hash) {
			StringBuilder _result = new StringBuilder();
			foreach (byte _item in hash) {
				_result.Append(_item.ToString("X2"));
				_result.Append(" ");
			}

			return _result.ToString().TrimEnd();
		}

		#endregion
	}
}
