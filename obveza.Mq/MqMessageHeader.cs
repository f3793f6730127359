using System.Text;

namespace obveza.Mq
{
    /// <summary>
    /// Структура описывает "заголовок" сообщения.
    /// </summary>
    /// <remarks>"Заголовок" - неполная версия сообщения. Хранит в себе только сам заголовок(идентификатор, формат сообщения, длину данных сообщения).</remarks>
    public struct MqMessageHeader
    {
        /// <summary>
        /// Идентификатор сообщения.
        /// </summary>
        public byte[] MessageId
        {
            // The array reference is returned as it is, so a caller can change its contents
            // despite the readonly field.
            get { return _MessageId; }
        }
        /// <summary>
        /// As a struct, the default value has a null id, a null format and a length of 0.
        /// </summary>
        readonly byte[] _MessageId;
        
        /// <summary>
        /// Формат сообщения.
        /// </summary>
        public readonly string Format;

        /// <summary>
        /// Длина данных сообщения.
        /// </summary>
        public readonly int DataLength;

        /// <summary>
        /// Конструктор структуры.
        /// </summary>
        /// <param name="message_id">Идентификатор сообщения.</param>
        /// <param name="format">Формат сообщения.</param>
        /// <param name="data_length">Длина сообщения.</param>
        public MqMessageHeader(byte[] message_id, string format, int data_length)
        {
            _MessageId = message_id;
            Format = format;
            DataLength = data_length;
        }

        /// <summary>
        /// Создает строковое представление идентификатора сообщения.
        /// </summary>
        /// <returns>Строковое представление идентификатора сообщения.</returns>
        public string getIdString(){
            StringBuilder sb = new StringBuilder();

            // Throws when MessageId is null, as in a default header or one built from a message
            // without an id. The output has the same format as MqMessage.GetIdHexString.
            foreach(byte b in MessageId)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }
    }
}
