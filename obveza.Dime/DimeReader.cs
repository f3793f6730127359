/*
 * Reads and writes binary records whose 12-byte big-endian header (two flag bytes, three 16-bit
 * lengths, a 32-bit data length) is followed by the options, id, type and body, each padded with
 * zeros to a 4-byte boundary of the stream position. DimeReader.ReadRecord has
 * DimeRecord.readHeader parse one record and copy its whole body into memory. DimeWriter creates
 * records that write their header at once. The caller then fills BodyStream and calls the record's
 * Close, which patches the data length and appends the body. IntReverser swaps byte order on
 * little-endian hosts.
 */
using System;
using System.Text;
using System.IO;

namespace obveza.Dime {
    public class DimeReader {
		private readonly Stream Stream;

		public DimeReader(Stream stream) {
            Stream = stream;
		}

        public void Close() {
        }

        /// <summary>
        /// Each call consumes exactly one record from the current position. Nothing here checks
        /// LastRecord, so the caller decides when to stop.
        /// </summary>
        public DimeRecord ReadRecord() {
			DimeRecord record = new DimeRecord();
			record.readHeader(Stream);

			return record;
        }
	}

    public class DimeRecord {

        public byte Version { get; internal set; } = 0x01;
		public enum FormatType : int { MediaType = 0x01 };
        public byte TypeFormat { get; internal set; } = (byte)FormatType.MediaType;
        public bool FirstRecord { get; internal set; }
		public bool LastRecord { get; internal set; }
		public bool ChunkRecord { get; internal set; }
		public int ContentLength { get; internal set; }
		public string Options { get; internal set; }
		public string Id { get; internal set; }
		public string Type { get; internal set; }
		public MemoryStream BodyStream { get; internal set; }
		private readonly Encoding Encoding;
		private long ContentLengthPosition = 0;
		private BinaryWriter Writer = null;
		private static readonly Encoding DefaultEncoding = Encoding.ASCII;

        internal DimeRecord(Encoding encoding = null) {
			Encoding = encoding ?? DefaultEncoding;
        }

        internal DimeRecord(byte type_format, string options, string id, string type, Encoding encoding = null) : this(encoding) {
			Options = options;
			Id = id;
			Type = type;
			TypeFormat = type_format;

			BodyStream = new MemoryStream();
		}

        internal void readHeader(Stream stream) {
			BinaryReader reader = new BinaryReader(stream);

			// byte0:
			// +---------+--+--+--+
			// | VERSION |MB|ME|CF|
			// +---------+--+--+--+
			byte byte0 = reader.ReadByte();
			// Version sits in the top five bits. For example, 0x0E gives version 1 with the first
			// and last flags set and the chunk flag clear.
			Version = (byte)((byte0 >> 3) & 0x1F);
			FirstRecord = (byte0 & (1 << 2)) != 0;
			LastRecord = (byte0 & (1 << 1)) != 0;
			ChunkRecord = (byte)(byte0 & 1) != 0;

			// byte1:
			// +--------+-----------+
			// |TYPE_T  | RESERVED  |
			// +--------+-----------+
			byte byte1 = reader.ReadByte();
			// Only the upper nibble is kept; the reserved lower nibble is discarded.
			TypeFormat = (byte)((byte1 >> 4) & 0x0F);

			short OPTIONS_LENGTH = reader.ReadInt16();
			// BinaryReader reads little-endian, so on little-endian hosts the value is swapped to
			// match the big-endian wire order.
			if (BitConverter.IsLittleEndian) OPTIONS_LENGTH = IntReverser.reverse(OPTIONS_LENGTH);

			short ID_LENGTH = reader.ReadInt16();
			if (BitConverter.IsLittleEndian) ID_LENGTH = IntReverser.reverse(ID_LENGTH);

			short TYPE_LENGTH = reader.ReadInt16();
			if (BitConverter.IsLittleEndian) TYPE_LENGTH = IntReverser.reverse(TYPE_LENGTH);

			int DATA_LENGTH = reader.ReadInt32();
			if (BitConverter.IsLittleEndian) DATA_LENGTH = IntReverser.reverse(DATA_LENGTH);
			// A negative value means the top bit was set, which cannot be held as a body size in
			// an int.
			if (DATA_LENGTH < 0) throw new InvalidDataException("Invalid DIME record data length.");

			ContentLength = DATA_LENGTH;

			byte[] bytes_options;
			// Options bytes and their padding are read only when the length is non-zero.
			if (OPTIONS_LENGTH > 0) {
				bytes_options = reader.ReadBytes(OPTIONS_LENGTH);
				Options = Encoding.GetString(bytes_options);
				alignSourcePosition(stream);
			}

			byte[] bytes_id = reader.ReadBytes(ID_LENGTH);
			Id = Encoding.GetString(bytes_id);
			// Alignment uses the absolute stream Position, so the stream must support Position,
			// and records are assumed to start on a 4-byte boundary.
			alignSourcePosition(stream);

			byte[] bytes_type = reader.ReadBytes(TYPE_LENGTH);
			Type = Encoding.GetString(bytes_type);
			alignSourcePosition(stream);

			MemoryStream body = new MemoryStream();
			byte[] buffer = new byte[81920];
			int remaining = ContentLength;
			// Read may return fewer bytes than asked, so it loops; a zero return means the stream
			// ended inside the body.
			while (remaining > 0) {
				int read = stream.Read(buffer, 0, Math.Min(buffer.Length, remaining));
				if (read <= 0) throw new EndOfStreamException();
				body.Write(buffer, 0, read);
				remaining -= read;
			}
			// The body is rewound so consumers read it from the start.
			body.Position = 0;
			alignSourcePosition(stream);

			BodyStream = body;
		}

		private void alignSourcePosition(Stream stream) {
			byte[] dummy = new byte[4];
			// For example, at position 13 align is 1, so 3 padding bytes are skipped.
			int align = (int)(stream.Position & 0x3);
			if (align != 0) stream.Read(dummy, 0, 4 - align);
		}

		internal void writeHeader(Stream stream) {

			// The writer is kept so that Close can patch the length and write the body.
			Writer = new BinaryWriter(stream);

			// byte0:
			// +---------+--+--+--+
			// | VERSION |MB|ME|CF|
			// +---------+--+--+--+
			byte byte0 = (byte)((byte)(Version << 3) & 0xF8);
			if (FirstRecord) byte0 |= (1 << 2);
			if (LastRecord) byte0 |= (1 << 1);
			if (ChunkRecord) byte0 |= 1;
			Writer.Write(byte0);

			// byte1:
			// +--------+-----------+
			// |TYPE_T  | RESERVED  |
			// +--------+-----------+
			byte byte1 = (byte)(((byte)(TypeFormat << 4) & 0xF0));
			Writer.Write(byte1);

			// A null or empty string gives a zero length and writes no bytes.
			byte[] bytes_options = string.IsNullOrEmpty(Options) ? null : Encoding.GetBytes(Options);
			writeBytesLength(Writer, bytes_options);

			byte[] bytes_id = string.IsNullOrEmpty(Id) ? null : Encoding.GetBytes(Id);
			writeBytesLength(Writer, bytes_id);

			byte[] bytes_type = string.IsNullOrEmpty(Type) ? null : Encoding.GetBytes(Type);
			writeBytesLength(Writer, bytes_type);

			// ContentLength is still 0 here for new records, so this offset is saved for Close to
			// overwrite.
			ContentLengthPosition = stream.Position;
			Writer.Write(BitConverter.IsLittleEndian ? IntReverser.reverse(ContentLength) : ContentLength);

			if (bytes_options != null) 	writeBytes(bytes_options);
			writeBytes(bytes_id);
			writeBytes(bytes_type);

			Writer.Flush();
		}

		private void writeBytesLength(BinaryWriter writer, byte[] bytes) {
			short length = (short)(bytes != null ? bytes.Length : 0);
			if (BitConverter.IsLittleEndian) length = IntReverser.reverse(length);
			writer.Write(length);
		}

		private void writeBytes(byte[] bytes) {
			if (bytes == null) return;
			Writer.Write(bytes);
			// For example, a 5-byte id written at position 12 ends at 17, so 3 zero bytes follow.
			int align = (int)(Writer.BaseStream.Position & 0x3);
			if (align != 0) Writer.Write(new byte[4 - align]);
		}

		/// <summary>
		/// This does nothing for records that were read. For written records, call it after filling
		/// BodyStream and before creating the next record, because the body is appended at the
		/// current stream end.
		/// </summary>
		public void Close() {
			if(Writer != null) {
				long end = Writer.BaseStream.Position;

				// GetBuffer may be longer than the data, so the count comes from Length.
				ContentLength = (int)BodyStream.Length;
				// Seeking back requires a seekable output stream.
				Writer.BaseStream.Seek(ContentLengthPosition, SeekOrigin.Begin);
				Writer.Write(BitConverter.IsLittleEndian ? IntReverser.reverse(ContentLength) : ContentLength);
				Writer.Flush();

				Writer.BaseStream.Seek(end, SeekOrigin.Begin);
				Writer.Write(BodyStream.GetBuffer(), 0, ContentLength);
				int align = (int)(Writer.BaseStream.Position & 0x3);
				if (align != 0) Writer.Write(new byte[4 - align]);
			}
		}
	}

	public class DimeWriter {
		private readonly Stream Stream;
		/// <summary>
		/// Cleared after the first NewRecord, so only that record carries the first-record flag.
		/// </summary>
		private bool FirstRecord = true;

		public DimeWriter(Stream stream) {
			Stream = stream;
		}

		public void Close() {
		}

		public DimeRecord NewRecord(byte type_format, string id, string type) {
			return NewRecord(type_format, null, id, type);
		}

		public DimeRecord NewRecord(byte type_format, string options, string id, string type) {
			DimeRecord record = new DimeRecord(type_format, options, id, type);
			record.FirstRecord = FirstRecord;
			FirstRecord = false;
			record.writeHeader(Stream);

			return record;
		}

		public DimeRecord LastRecord(byte type_format, string id, string type) {
			return LastRecord(type_format, null, id, type);
		}

		/// <summary>
		/// If no record was created before, the result is marked both first and last.
		/// </summary>
		public DimeRecord LastRecord(byte type_format, string options, string id, string type) {
			DimeRecord record = new DimeRecord(type_format, options, id, type);
			record.FirstRecord = FirstRecord;
			record.LastRecord = true;
			record.writeHeader(Stream);

			return record;
		}
	}

	public static class IntReverser {
		public static short reverse(short source) {
			// For example, 0x1234 becomes 0x3412.
			int low = (source & 0x00FF) << 8;
			int high = (source & 0xFF00) >> 8;
			return (short)(low | high);
		}

		public static int reverse(int source) {
			// Bytes 0 and 1 move to positions 3 and 2. After the shift, the masks keep only the
			// original bytes 2 and 3, so sign extension has no effect; 0x12345678 becomes
			// 0x78563412.
			int low = ((source & 0x000000FF) << 24) | ((source & 0x0000FF00) << 8);
			source >>= 16;
			int high = ((source & 0x000000FF) << 8) | ((source & 0x0000FF00) >> 8);
			return high | low;
		}
	}

}
