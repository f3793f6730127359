namespace obveza.Transport
{
	/// <summary>
	/// This concrete class is an empty subtype of AOutcomingMessage.
	/// </summary>
	public class OutcomingMessage : AOutcomingMessage
	{
	}
	
	/// <summary>
	/// This message takes its addressing from the envelope settings when it is constructed.
	/// </summary>
	public class InfoToSvkMessage : OutcomingMessage
	{
        public string AddrTo { get; protected set; }
        public string AddrFrom { get; protected set; }
        public string Priority { get; protected set; }
        public bool AckRequest { get; protected set; }

        public InfoToSvkMessage(EnvelopeConfig envelope_parameters)
        {
            AddrTo = envelope_parameters.To;
            AddrFrom = envelope_parameters.From;
            // The configured priority is used only when PriorityFixed is set; otherwise the
            // priority is the string "5".
            Priority = envelope_parameters.PriorityFixed ? envelope_parameters.Priority : "5";
            AckRequest = envelope_parameters.UseAckRequest;
        }
    }

    /// <summary>
    /// Абстрактный базовый класс для сообщения
    /// </summary>
    public abstract class AOutcomingMessage
    {
        /// <summary>
        /// формат исходящих данных
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// уникальный идентификатор сообщенния
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// данные для передачи в шлюз
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// файл с данными
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// данные в файле
        /// </summary>
        /// <remarks>
        /// Если TRUE, то данные хранятся в файле [Filename]
        /// Если FALSE, то данные хранятся в памяти [Data]
        /// </remarks>
        public bool DataInFile { get; set; }
    }
}
