/*
 * Receiver that lists buffered items, fetches one item's data, and offers performAgain.
 */
using System.Collections.Generic;

namespace obveza.Transport
{
    public interface IBufferedMessageReceiver : IMessageReceiver
    {
        List<SourceItem> browse();
        GetMessageDataResult getData(SourceItem item);
        void performAgain();
    }
}
