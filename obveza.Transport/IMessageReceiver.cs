using System.Threading.Tasks;
using obveza.Transport.ResultTypes;

namespace obveza.Transport
{
    /// <summary>
    /// Интерфейс для всех провайдеров, которые являются источниками сообщений
    /// </summary>
    /// <remarks>
    /// Pulls items one at a time and removes them after processing.
    /// </remarks>
    public interface IMessageReceiver : IMessageSource
    {
        /// <summary>
        ///     Получить следующее доступное сообщение, но не более 524288 (512 килобайт)
        /// </summary>
        /// <param name="result">Параметр, возвращаемый методом</param>
        /// <returns>Объект Источник сообщения, либо null, если сообщения нет</returns>
        SourceItem GetNextItem(out GetMessageDataResult result);
        /// <summary>
        ///     Получить следующее доступное сообщение, но не более 524288 (512 килобайт) асинхронно
        /// </summary>
        Task<ReceiveMessageResult> GetNextItemAsync();

        void Delete(SourceItem item);
    }
}
