using System.Threading.Tasks;
using obveza.Transport.ResultTypes;

namespace obveza.Transport
{
    /// <summary>
    /// Pulls items one at a time and removes them after processing.
    /// </summary>
    public interface IMessageReceiver : IMessageSource
    {
        SourceItem GetNextItem(out GetMessageDataResult result);

        Task<ReceiveMessageResult> GetNextItemAsync();

        void Delete(SourceItem item);
    }
}
