/*
 * Sends outgoing messages through an AMQP writer after turning each message into bytes and
 * applying the optional preparer, such as DIME wrapping.
 */
using System;
using Amqp.Framing;
using obveza.Logs;

using static obveza.Transport.Helpers.DataParsers;


namespace obveza.Transport.Amqp
{
    public sealed class AmqpSender : AMessageSender
    {
        private readonly IAmqpWriter _writer;
        private readonly Action<AOutcomingMessage> _dataPreparer;
        
        public AmqpSender(string uri, IAmqpWriter writer, Action<AOutcomingMessage> dataPreparer)
            :base(uri)
        {
            _writer = writer;
            _dataPreparer = dataPreparer;
        }
        
        public override void Close()
        {
            _writer.Close();
        }
        
        public override ASendResult Put(AOutcomingMessage item)
        {

            // The bytes are set on the message first, so the preparer works on the final payload.
            // The writer then sends the prepared message, and its result is returned unchanged.
            item.Data = GetBytesData(item);

            _dataPreparer?.Invoke(item);

            return _writer.Write(item);
        }
        
    }
}
