using System.Collections.Generic;

namespace obveza.Transport
{
    /// <summary>
    /// Keeps the last browse result of a receiver and hands its items out one per call, browsing
    /// again when the list runs out or a reload is requested.
    /// </summary>
    public class MessageBuffer
    {
        /// <summary>
        /// Источник сообщений
        /// </summary>
        private readonly IBufferedMessageReceiver MessageReceiver;

        /// <summary>
        /// Список полученных, но не обработанных сообщений
        /// </summary>
        protected List<SourceItem> ReceivedItems = new List<SourceItem>();

        /// <summary>
        /// Требуется перезагрузить список сообщений
        /// </summary>
        private bool NeedReload;

        /// <summary>
        /// Элемент очереди, для обработки
        /// </summary>
        protected List<SourceItem>.Enumerator ReceivedListEnumerator;

        internal MessageBuffer(IBufferedMessageReceiver message_receiver)
        {
            MessageReceiver = message_receiver;
        }

        /// <summary>
        /// Выбирает очередное сообщение, проверяя, что такие имеются (т.е. браузит источник сообщений). Если источник сообщений найден, то делает запрос его данных.
        /// </summary>
        /// <param name="result"> Признак того, что для данного источника не найдено ни одного элемента</param>
        /// <returns>Очередное сообщение или NULL</returns>
        internal SourceItem GetNextItem(out GetMessageDataResult result)
        {
            result = new GetMessageDataResult();

            // Current is null before the first browse and after MoveNext has passed the end, which
            // triggers a new browse.
            if (ReceivedListEnumerator.Current == null || NeedReload)
            {
                NeedReload = false;
                // browse must not return null, because Count and GetEnumerator are called on the
                // result.
                ReceivedItems = MessageReceiver.browse();
                if (ReceivedItems.Count == 0)
                {
                    result.NoNextMessage = true;
                }

                ReceivedListEnumerator = ReceivedItems.GetEnumerator();
            }

            // An empty browse returns null right away, and the next call browses again.
            if (!ReceivedListEnumerator.MoveNext())
            {
                return null;
            }

            // getData is called only for an item actually handed out, never for the whole list.
            result = MessageReceiver.getData(ReceivedListEnumerator.Current);
            return ReceivedListEnumerator.Current;
        }

        internal void reload()
        {
            NeedReload = true;
        }
    }
}
