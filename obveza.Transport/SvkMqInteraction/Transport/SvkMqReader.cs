/*
 * MQ queue reader whose constructor supplies an MqConnector, which callMethodWithConnection uses
 * to open connections.
 */
using obveza.Transport.Helpers;
using obveza.Transport.SvkMqInteraction;

namespace obveza.Transport.SvkMqInteraction.Transport
{
    public class SvkMqReader : ASvkMqReader
    {
        public SvkMqReader(string uri, SvkConfig svkPrm, AHostReserveList host_reserve_list) :
            base(uri, svkPrm, host_reserve_list) {
                Connector = new MqConnector();
            }
    }
}
