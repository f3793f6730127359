/*
 * Reads messages from a message queue through a reader built from the URI and can strip a
 * two-record DIME envelope from each one. The browse method lists queue items. It logs any failure
 * and returns an empty list instead of throwing. The getData method first has the reader fill the
 * item. When DIME is on, it then takes the first record as an ASCII file name and the second as
 * the payload. Delete and Close pass straight to the reader.
 */
using obveza.Dime;
using obveza.Logs;
using obveza.Transport.ClientMqInteraction.Transport;
using System;
using System.Collections.Generic;
using System.IO;

namespace obveza.Transport.ClientMqInteraction {
	public class BufferedMqReceiver : ABufferedMessageReceiver {
		private readonly MqReader _mqReader;
		private readonly bool _useDime;

		public BufferedMqReceiver(string uri, bool useDime) 
			: base(uri) {
			_mqReader = new MqReader(uri);
			_useDime = useDime;
		}

		public override List<SourceItem> browse() {
			var list = new List<SourceItem>();
			ObvezaLog.Print(LogMsgTypes.All, "wmq.browse", "Получение списка сообщений");

			try {
				// If this throws, the list stays the empty one created above, so callers see zero
				// messages instead of an exception.
				list = _mqReader.BrowseAll();
			}
			catch (Exception e) {
				ObvezaLog.Print(LogMsgTypes.Trace, "wmq.browse", $"Ошибка получения списка сообщений: {e.Message}");
				ObvezaLog.Print(LogMsgTypes.All, "wmq.browse", e.ToString());
			}
			
			ObvezaLog.Print(LogMsgTypes.All, "wmq.browse", $"Получен список из {list.Count} сообщений");
			return list;
		}

		public override GetMessageDataResult getData(SourceItem item) {
			var res = new GetMessageDataResult();
			// When the reader reports failure, the result goes back untouched, with DataRead left
			// unset.
			if (!_mqReader.Read(item, res)) {
				return res;
			}

			var rawData = item.Data;
			var data = rawData;

			if (_useDime) {
				string filename = null;
				using (var stream = new MemoryStream(rawData)) {
					try {
						var reader = new DimeReader(stream);

						// The first record holds the file name as ASCII bytes. An empty body
						// leaves filename null, so the item keeps its existing name.
						var record = reader.ReadRecord();
						if (record != null) {
							var bytes = new byte[record.ContentLength];
							if (record.BodyStream.Read(bytes, 0, bytes.Length) > 0) {
								filename = System.Text.Encoding.ASCII.GetString(bytes);
							}

							record.Close();
						}

						// The second record holds the payload. If it is absent, data stays as the
						// raw message bytes.
						record = reader.ReadRecord();
						if (record != null) {
							data = new byte[record.ContentLength];
							record.BodyStream.Read(data, 0, (int)record.ContentLength);

							record.Close();
						}
						if (!string.IsNullOrEmpty(filename)) {
							item.Filename = filename;
						}
					} catch (Exception e) {
						//skip unwrapping
						ObvezaLog.Print(LogMsgTypes.Trace, "wmq.getData", $"Ошибка разбора конверта DIME (id '{item.Id}'): {e.Message}");
						ObvezaLog.Print(LogMsgTypes.All, "wmq.getData", e.ToString());

						// Any parse error falls back to the unmodified bytes, so a message that is
						// not DIME is still delivered whole.
						data = rawData;
					}
				}
			}

			item.Data = data;
			// Reached only when the reader found data; an empty message returns unread above.
			res.DataRead = true;

			return res;
		}

		public override void Delete(SourceItem item) {
			_mqReader.Delete(item);
		}

		public override void Close() {
			_mqReader.close();
		}
	}
}
