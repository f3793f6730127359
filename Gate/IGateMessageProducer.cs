using beltatra.Gate.ProcessingData;

namespace beltatra.Gate
{
    /// <summary>
    /// Делегат для обработки события выдачи нового сообщения в линейке
    /// </summary>
    /// <param name="messageData">Данные сообщения</param>
    public delegate void OutMessageEventHandler(MessageProcessingData messageData);

    /// <summary>
    /// Интерфейс для реализации сообщения об обработанном сообщении
    /// </summary>
    public interface IGateMessageProducer
    {
        /// <summary>
        /// Событие выдачи нового сообщения в линейке
        /// </summary>
        event OutMessageEventHandler OnOutMessage;
    }
}
