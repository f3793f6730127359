/*
 * Sends outgoing messages to a message queue and can wrap the payload in the same two-record DIME
 * layout that BufferedMqReceiver unwraps. The first record holds the ASCII file name and the last
 * holds the data. Both record ids come from one random 32-hex-digit value, and the first id adds a
 * part_ prefix.
 */
using obveza.Dime;
using obveza.Transport.ClientMqInteraction.Transport;
using obveza.Transport.Extensions;
using obveza.Transport.Helpers;
using System;
using System.IO;

namespace obveza.Transport.ClientMqInteraction {
	public class MqMessageSender : AMessageSender {
		private readonly MqWriter _mqWriter;
		private readonly bool _useDime;

		public MqMessageSender(string uri, bool useDime) : base(uri) {
			_mqWriter = new MqWriter(uri);
			_useDime = useDime;
		}

		public override void Close() {
			_mqWriter.close();
		}

		public override ASendResult Put(AOutcomingMessage item) {
			var messageBytes = DataParsers.GetBytesData(item);

			if (_useDime) {
				using (var mstream = new MemoryStream()) {
					var writer = new DimeWriter(mstream);
					var ext_guid = Guid.NewGuid().ToString("N");
					// This record stays empty when the item has no file name. The receiver then
					// keeps its own name for the item.
					var record = writer.NewRecord(1, $"part_{ext_guid}", DimeExtensions.APPLICATION_DIME_TYPE);
					if (!string.IsNullOrEmpty(item.Filename)) {
						var filenameAsBytes = System.Text.Encoding.ASCII.GetBytes(item.Filename);
						record.BodyStream.Write(filenameAsBytes, 0, filenameAsBytes.Length);
					}
					record.Close();

					record = writer.LastRecord(1, ext_guid, DimeExtensions.APPLICATION_DIME_TYPE);
					record.BodyStream.Write(messageBytes, 0, messageBytes.Length);
					record.Close();

					// The envelope replaces the plain bytes, so the writer sends the wrapped form.
					messageBytes = mstream.ToArray();
				}
			}

			return _mqWriter.Write(item, messageBytes);
		}
	}
}
