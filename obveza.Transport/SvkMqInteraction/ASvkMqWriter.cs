/*
 * Writes outgoing messages to an MQ queue: the constructor sets the connection's output queue from
 * the URI, write asks the subclass's makeData for the bytes and puts them with the message format
 * through callMethodWithConnection, recording length and duration in the send result.
 */
using System.Collections.Generic;
using obveza.Transport.Helpers;

namespace obveza.Transport.SvkMqInteraction
{
    public abstract class ASvkMqWriter : SvkMqTransport, ISvkWriter
    {
        protected ASvkMqWriter(string uri, SvkConfig svkPrm, AHostReserveList host_reserve_list) :
            base (uri, svkPrm, host_reserve_list)
        {
            ConnectionParameters.OutputQueue = UriParameters.Queue;
        }

        /// <summary>
        ///     Запись в ссылку, исходя из входных данных
        /// </summary>
        /// <param name="item">Сообщение на вход</param>
        public bool write(AOutcomingMessage item, SvkSendResult result)
        {
            var startTime = System.DateTime.UtcNow;
            try
            {
                byte[] messageData = makeData(item);
                // Length is recorded before sending, so it is set even when the put then fails.
                result.Length = messageData.Length;
                callMethodWithConnection(() => { Connection.putMessage(item.Format, messageData); });
                result.TimeOfOperation = System.DateTime.UtcNow - startTime;
                return true;
            }
            catch (Mq.MqException mqe)
            {
                // Only MQ errors are wrapped as SvkTransportException, keeping just the message
                // text; other exceptions, including those from makeData, pass through unchanged.
                throw new SvkTransportException(mqe.Message);
            }
        }

        protected abstract byte[] makeData(AOutcomingMessage item);
    }
}
