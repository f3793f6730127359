using obveza.Ufebs.Envelope;
using syvelio.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Transport;
using beltatra.Gate.SAX;
using beltatra.Gate.ProcessingData;
using obveza.Logs;

namespace beltatra.Gate.SAX {
	/// <summary>
	/// Класс для заполнения сообщения данными после прохождения первого конвейера этапа шлюза.
	/// </summary>
	public class EdProcessedMessage : UfebsGateProcessedMessage {
		/// <summary>
		/// Конструктор на основе входящего сообщения
		/// </summary>
		/// <param name="sourceMessage">входящее сообщение</param>
		public EdProcessedMessage(UfebsGateMessage sourceMessage,  DocInfo edInfo) : base(sourceMessage, new MessageProcessingData(((ASourceGateMessage)sourceMessage).Filename, edInfo, DocSource.Ed)) {
            // Both streams are the same object here: this stage only carries the plain document,
            // and a later stage rewinds and reads it before wrapping.
            EdStream = SourceStream;
        }
	}
}
