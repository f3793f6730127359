using System;
using System.IO;

namespace obveza.Logs
{
	public class LogsCounter
	{
		public int Value { get; protected set; }
		public string Date { get; protected set; }
		public HashedDateLogsDirectory Directory { get; protected set; }

		public LogsCounter() { }

		public LogsCounter(string date, int value) {
			Date = date;
			Value = value;
			Directory = new HashedDateLogsDirectory(Date);
		}

		/// <summary>
		/// Читает из потока счётчик. Формат: [CR][LF][CHAR(date)][DWORD(Count)]
		/// Для файла в целом характерна чистая последовательность байтов.
		/// </summary>
		internal bool read(Stream instream) {
			// A record is 14 bytes: CR LF, 8 date characters, 4-byte counter; here the 12 bytes
			// after CR LF.
			byte[] fBuff = new byte[12];
			instream.ReadByte(); instream.ReadByte(); // Пропускаем CR LF
			if (instream.Read(fBuff, 0, fBuff.Length) != fBuff.Length)
				return false; // Если не удалось считать 12 байтов

			Date = MainLogsHashFile.Win1251_Encoding.GetString(fBuff, 0, 8);
			// The counter is stored in machine byte order, little-endian on Windows.
			Value = BitConverter.ToInt32(fBuff, 8);

			Directory = new HashedDateLogsDirectory(Date);
			return true;
		}

		/// <summary>
		/// Записывает в поток счётчик. Формат: [CR][LF][CHAR(date)][DWORD(Count)]
		/// </summary>
		internal void write(Stream outstream) {
			outstream.WriteByte(13);
			outstream.WriteByte(10);
			// Exactly 8 bytes are written, so Date must encode to at least 8 bytes in code page
			// 1251.
			outstream.Write(MainLogsHashFile.Win1251_Encoding.GetBytes(Date), 0, 8);
			outstream.Write(BitConverter.GetBytes(Value), 0, 4);
		}
	}
}
