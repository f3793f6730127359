/*
 * Supplies the base connector with MqConnection instances built from the given connection
 * parameters.
 */
using obveza.Mq;
using obveza.MqTransport;

namespace obveza.Transport
{
    public class MqConnector : AMqConnector
    {
        protected override IMqConnection createConnection(MqConnectionParameters connection_parameters)
        {
            return new MqConnection(connection_parameters);
        }
    }
}
