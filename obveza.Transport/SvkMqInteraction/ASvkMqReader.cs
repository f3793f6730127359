/*
 * Reads an MQ input queue through SvkMqTransport's shared connection handling. The constructor
 * points the connection's input queue at the queue from the URI. BrowseAll lists headers without
 * removing messages, Read fetches the body for one listed header, ReadFirst takes whatever is
 * first, and Delete removes a message by header. Every call to the connection goes through
 * callMethodWithConnection, so each one connects on demand and can switch to a reserve host on MQ
 * errors. Bodies are handed to DataParsers.ParseData, which fills the SourceItem, and
 * TimeOfOperation is measured from before connecting to after parsing.
 */
using System.Collections.Generic;
using obveza.Logs;
using obveza.Mq;
using obveza.Transport.Helpers;

namespace obveza.Transport.SvkMqInteraction
{
    public abstract class ASvkMqReader : SvkMqTransport, IReader
    {
        protected ASvkMqReader(string uri, SvkConfig svkPrm, AHostReserveList host_reserve_list) :
            base (uri, svkPrm, host_reserve_list)
        {
            ConnectionParameters.InputQueue = UriParameters.Queue;
        }

        /// <summary>
        ///     Просмотр всех доступных для чтения сообщений без блокировки
        /// </summary>
        /// <returns>Список сообщений</returns>
        public List<SourceItem> BrowseAll()
        {
            // Stays null when the queue reports reason 2033, which the code logs as an empty queue
            // manager, and the method then returns an empty list.
            List<MqMessageHeader> messages = null;

            callMethodWithConnection(() =>
            {
                try
                {
                    messages = Connection.getMessages();
                }
                catch (MqException e) when (e.Result?.ReasonCode == 2033)
                {
                    ObvezaLog.Print(LogMsgTypes.Sys_Debug, "Прием ЭС", "В менеджере очередей отсутствуют сообщения");
                }

            });

            var items = new List<SourceItem>();

            if (messages != null)
            {
                foreach (var header in messages)
                {
                    // The header object is kept in item.Object; Read and Delete later cast it back
                    // to MqMessageHeader, so items passed to them must come from this reader.
                    var item = new SourceItem(header.MessageId, header.Format.Trim(), header);
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        ///     Чтение самого первого сообщения без блокировки
        /// </summary>
        /// <returns>Сообщение с установленными свойствами сообщения либо null</returns>
        public SourceItem ReadFirst(GetMessageDataResult result)
        {
            var start = System.DateTime.UtcNow;
            MqMessage message = null;

            callMethodWithConnection(() => { message = Connection.getFirstMessage(); });

            // Null means the connection returned no message.
            if (message == null)
                return null;
            // Only a message with a non-empty body becomes an item; an empty one is deleted from
            // the queue and reported as null, so callers see it as no message.
            if (message.Data.Length != 0)
            {
                var item = new SourceItem(message.Id, message.Format.Trim(), message.getHeader());
                DataParsers.ParseData(item, message.Data);
                result.TimeOfOperation = System.DateTime.UtcNow - start;
                return item;
            }

            // Deletion uses a second connected call, which may reconnect if the first connection
            // was lost.
            callMethodWithConnection(() => { Connection.deleteMessage(message.getHeader()); });
            return null;
        }

        /// <summary>
        ///     Чтение сообщения, item, без блокировки
        /// </summary>
        /// <param name="item">Новое сообщение</param>
        /// <returns>True - чтение сообщения произошло успешно;
        /// False - сообщение не содержит данных</returns>
        public bool Read(SourceItem item, GetMessageDataResult result)
        {
            var start = System.DateTime.UtcNow;
            // Throws InvalidCastException if item.Object is not an MqMessageHeader.
            var messageHeader = (MqMessageHeader)item.Object;
            MqMessage message = null;
            callMethodWithConnection(() => { message = Connection.getMessage(messageHeader); });

            // An empty body returns false before any parsing and leaves TimeOfOperation unset.
            if (message.Data.Length == 0)
                return false;

            DataParsers.ParseData(item, message.Data);
            result.TimeOfOperation = System.DateTime.UtcNow - start;

            return true;
        }

        /// <summary>
        ///     Удаляет с Ресурса сообщение
        ///     return true если удаление произошло успешно
        ///     return false если случилась ошибка MQ
        /// </summary>
        /// <param name="item">Сообщение для удаления</param>
        public bool Delete(SourceItem item)
        {
            // Only MqException is turned into false with a warning; other exceptions still
            // propagate to the caller.
            var messageHeader = (MqMessageHeader)item.Object;
            try
            {
                callMethodWithConnection(() => { Connection.deleteMessage(messageHeader); });
                return true;
            }
            catch (MqException mqe)
            {
                ObvezaLog.Print(LogMsgTypes.Sys_Warning, "Delete", mqe.Message);
                return false;
            }
        }
    }
}
