/*
 * Reads from the input queue given by the URI, using the locked connection calls of its base
 * class. BrowseAll lists headers without taking data, and Read fetches the data for a browsed
 * header. ReadFirst takes the next message in one step, and Delete removes a message by its
 * header. Each item keeps its header in Object, which is how Read and Delete find the message
 * again; zero-length messages are deleted on sight and reported as no data.
 */
using obveza.Logs;
using obveza.Mq;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace obveza.Transport.ClientMqInteraction.Transport
{
    public class MqReader : MqTransport, IReader
    {
        public MqReader(string uri)
            : base(uri)
        {
            // The connector and the input queue are set here because the base constructor leaves
            // both unset, and every call through callMethodWithConnection needs the connector.
            Connector = new MqConnector();
            ConnectionParameters.InputQueue = UriParameters.Queue;
        }


        public List<SourceItem> BrowseAll()
        {
            List<SourceItem> messages = new List<SourceItem>();
            callMethodWithConnection(() =>
            {
                try
                {
                    // Each header becomes an item holding the message id, the trimmed format and
                    // the header itself as Object; no message data is read here.
                    Connection.getMessages().ForEach(header =>
                    {
                        SourceItem item = new SourceItem(header.MessageId, header.Format.Trim(), header);
                        messages.Add(item);
                    }
                    );
                }
                catch (MqException e) when (e.Result.ReasonCode == 2033)
                {
                    // This reason code is treated as an empty queue: a warning is logged, and the
                    // empty list is returned instead of an error.
                    ObvezaLog.Print(LogMsgTypes.Warning, "Прием ЭС", "В менеджере очередей отсутствуют сообщения");
                }
            }
            );

            return messages;
        }

        public bool Read(SourceItem item, GetMessageDataResult result)
        {
            Stopwatch sw = Stopwatch.StartNew();

            MqMessage message = null;
            MqMessageHeader header = (MqMessageHeader)item.Object;
            callMethodWithConnection(() => message = Connection.getMessage(header));

            // A message with data fills the item and records the elapsed time. An empty message is
            // deleted from the queue and false is returned, leaving item.Data untouched.
            if (message.Data.Length != 0)
            {
                item.Data = message.Data;
                result.TimeOfOperation = sw.Elapsed;
                    
                return true;
            }
            else
            {
                callMethodWithConnection(() => Connection.deleteMessage(header));
                
                return false;
            }
        }

        public bool Delete(SourceItem item)
        {
            try
            {
                callMethodWithConnection(() => Connection.deleteMessage((MqMessageHeader)item.Object));
                
                return true;
            }
            catch (MqException e)
            {
                // By the time this runs, the base class has already closed and cleared the
                // connection; the caller just gets false.
                ObvezaLog.Print(LogMsgTypes.Error, "Delete", e.Message);
                return false;
            }
        }

        public SourceItem ReadFirst(GetMessageDataResult result)
        {

            MqMessage message = null;

            Stopwatch sw = Stopwatch.StartNew(); //здесь считается время получения сообщения из mq

            callMethodWithConnection(() => message = Connection.getFirstMessage());

            // null считается за НЕ получение сообщения. т.е. нет данных для считывания
            if (message == null)
            {
                return null;
            }

            // "пустым" сообщением считается сообщение с длиной 0. это значит, что его нужно удалить.
            if (message.Data.Length != 0)
            {
                // The header is stored as Object so that Delete can later remove this message by
                // casting it back.
                SourceItem item = new SourceItem(message.Id, message.Format.Trim(), message.getHeader());
                item.Data = message.Data;
                result.TimeOfOperation = sw.Elapsed;
                    
                return item;
            }
            else
            {
                callMethodWithConnection(() => Connection.deleteMessage(message.getHeader()));
                
                return null;
                
            }
        }
    }
}
