/*
 * Extension methods that wrap an outgoing message's data in a two-record DIME envelope, and unwrap
 * such an envelope on an incoming item. The first record carries the file name as ASCII and the
 * second carries the payload. WrapBytesForClient derives both record ids from one fresh GUID and
 * then calls WrapBytes. Both directions replace Data in place.
 */
using System;
using System.IO;

using obveza.Dime;

namespace obveza.Transport.Extensions {
	/// <summary>
	/// Вспомогательные методы для DIME.
	/// </summary>
	public static class DimeExtensions {
		public const string APPLICATION_DIME_TYPE = "appllication/dime";

		public static void WrapBytes(this AOutcomingMessage message, string firstDimeId, string lastDimeId) {
			using (var mstream = new MemoryStream()) {
				var writer = new DimeWriter(mstream);
				var record = writer.NewRecord(1, firstDimeId, APPLICATION_DIME_TYPE);
				if (!string.IsNullOrEmpty(message.Filename)) {
					var filenameAsBytes = System.Text.Encoding.ASCII.GetBytes(message.Filename);
					record.BodyStream.Write(filenameAsBytes, 0, filenameAsBytes.Length);
				}
				record.Close();

				record = writer.LastRecord(1, lastDimeId, APPLICATION_DIME_TYPE);
				record.BodyStream.Write(message.Data, 0, message.Data.Length);
				record.Close();

				// Data is overwritten with the envelope, so wrapping the same message twice nests
				// one envelope inside another.
				message.Data = mstream.ToArray();
			}
		}

		public static void UnwrapBytes(this SourceItem item) {
			if (item.Data == null)
				return;

			byte[] realData = null;
			byte[] dataBackup = item.Data;
			// Any failure while parsing, including input that is not DIME at all, restores the
			// original bytes.
			try {
				using (var istream = new MemoryStream(item.Data)) {
					string fileName = string.Empty;
					var reader = new DimeReader(istream);
					var record = reader.ReadRecord();
					if (record != null) {
						var bytes = new byte[record.ContentLength];
						if (record.BodyStream.Read(bytes, 0, bytes.Length) > 0) {
							fileName = System.Text.Encoding.ASCII.GetString(bytes);
						}

						record.Close();
					}

					record = reader.ReadRecord();
					if (record != null) {
						realData = new byte[record.ContentLength];
						record.BodyStream.Read(realData, 0, (int)record.ContentLength);

						record.Close();
					}
					if (!string.IsNullOrEmpty(fileName)) {
						item.Filename = fileName;
					}
					// With no second record, the original bytes are kept. For example, a
					// single-record envelope yields the input unchanged.
					item.Data = realData ?? dataBackup;
				}
			} catch { item.Data = dataBackup; }
		}

		public static void WrapBytesForClient(this AOutcomingMessage message) {
			// The N format gives 32 hex digits with no hyphens. The first record gets this value
			// with a part_ prefix and the last record gets it bare.
			var ext_guid = Guid.NewGuid().ToString("N");

			var dimeFirstId = "part_" + ext_guid;
			var dimeLastId = ext_guid;

			message.WrapBytes(dimeFirstId, dimeLastId);
		}
	}
}
