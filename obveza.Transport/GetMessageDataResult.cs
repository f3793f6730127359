using System;

namespace obveza.Transport
{
    /// <summary>
    /// Класс хранящий результат получения сообщения из Шлюза
    /// </summary>
    public class GetMessageDataResult
    {
        /// <summary>
		/// данные прочитаны
		/// </summary>
		public bool DataRead {get;set;}

        /// <summary>
        /// время передачи/приема запроса/ответа
        /// </summary>
        public TimeSpan TimeOfOperation {get;set;}

        /// <summary>
        /// Нет следующего сообщения
        /// </summary>
        public bool NoNextMessage {get;set;}
    }
}
