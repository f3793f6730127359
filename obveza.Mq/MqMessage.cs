using System.Text;

namespace obveza.Mq
{
    /// <summary>
    /// Сообщение MQ-Сервера.
    /// </summary>
    /// <remarks>В этом сообщении предусмотрена данные, разделение бинарных и плоских данных.</remarks>
    public class MqMessage
    {
        /// <summary>
        /// Уникальный идентификатор сообщения.
        /// </summary>
        public byte[] Id { get; protected set; }

        /// <summary>
        /// Формат самих данных.
        /// </summary>
        public string Format { get; }

        /// <summary>
        /// Бинарные данные сообщения.
        /// </summary>
        public byte[] Data { get; }

        /// <summary>
        /// Создает новое сообщение.
        /// </summary>
        public MqMessage(string format, byte[] data)
        {
            // Id stays null here; it is expected to be set later through the protected setter by a
            // derived class.
            Format = format;
            Data = data;
        }

        /// <summary>
        /// Создает сообщение с уже определенным идентификатором.
        /// </summary>
        public MqMessage(byte[] id, string format, byte[] data)
        {
            Id = id;
            Format = format;
            Data = data;
        }

        /// <summary>
        /// Получает "заголовок"(без бинарных данных сообщения) сообщения.
        /// </summary>
        /// <returns>Версия сообщения без бинарных данных.</returns>
        public MqMessageHeader getHeader()
        {
            // Null Data gives a header with a length of 0, so callers cannot tell missing data
            // from an empty payload. Id is passed as it is, so the header may carry a null id.
            return new MqMessageHeader(Id, Format, Data?.Length ?? 0);
        }

        /// <summary>
        /// Возвращает 16-ричный десятичный идентификатор сообщения.
        /// </summary>
        /// <param name="id">Идентификатор сообщения.</param>
        /// <returns>16-ричный десятичный идентификатор сообщения.</returns>
        public static string GetIdHexString(byte[] id)
        {
            // Each byte becomes two uppercase hex digits; for example bytes 0x0A and 0xFF give
            // "0AFF". An empty array gives an empty string, and a null array throws.
            StringBuilder sb = new StringBuilder();

            foreach (byte b in id)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }
    }
}
