/*
 * Puts outgoing data on the output queue from the URI with a fixed message format, and stores the
 * id the queue returns on the message.
 */
using obveza.Logs;
using obveza.Mq;

namespace obveza.Transport.ClientMqInteraction.Transport
{
    public class MqWriter : MqTransport
    {
        private const string MQ_MESSAGE_FORMAT = "OLDESID";

        public MqWriter(string uri)
            : base(uri)
        {
            Connector = new MqConnector();
            ConnectionParameters.OutputQueue = UriParameters.Queue;
        }

        public ClientMqSendResult Write(AOutcomingMessage item, byte[] data)
        {
            // The id set inside the locked call is the one copied into the result. Failures throw
            // rather than returning an unprocessed result.
            callMethodWithConnection(() => item.Id = Connection.putMessage(MQ_MESSAGE_FORMAT, data));

            return new ClientMqSendResult
            {
                Processed = true,
                Id = item.Id,
            };
        }
    }
}
