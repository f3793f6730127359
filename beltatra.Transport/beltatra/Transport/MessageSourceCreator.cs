/*
 * Builds the inbound and outbound channel chains for SVK transports (MQ or HTTP) and CAS
 * transports (AMQP) from gate and transport settings. SVK channels get a host reserve list from a
 * process-wide cache keyed by the primary server address, so every channel aimed at the same
 * server shares one list instance. CAS channels are built by AmqpFactory, with credentials passed
 * as lambdas that read the decrypted values only when invoked. Unsupported transport types produce
 * null rather than an exception, so callers must check the result.
 */
using System.Collections.Generic;
using obveza.Crypto;
using obveza.Transport;
using obveza.Transport.Amqp;
using obveza.Transport.Http;
using obveza.Transport.SvkMqInteraction;
using obveza.Transport.SvkMqInteraction.Transport;
using beltatra.Cfg;
using beltatra.Cfg.SectionMappers;

using Constants = beltatra.Cfg.Constants;
using Resource = Transport.Properties.Resource;

namespace beltatra.Transport
{
    public static class MessageSourceCreator
    {
        /// <summary>
        /// Cache of reserve lists keyed by "host" for HTTP or "host:port" for MQ, shared by all
        /// callers and guarded by HostReserveListsLock; entries are added but never removed.
        /// </summary>
        private static readonly Dictionary<string, AHostReserveList> HostReserveLists = new Dictionary<string, AHostReserveList>();
        private static readonly object HostReserveListsLock = new object();

        /// <summary>
        /// Returns null when no reserved hosts are configured or the protocol is neither Http nor
        /// Mq. The receiver flag picks the "from" address, otherwise the "to" address, so one gate
        /// can yield two different keys. For example, an MQ address with host mq1 and port 1414
        /// gives the key "mq1:1414".
        /// </summary>
        private static AHostReserveList GetHostReserveList(GateParametersWrapper gatePrm, bool receiver)
        {
            if (string.IsNullOrEmpty(gatePrm.SvkParameters.ReservedHosts))
                return null;

            // The key depends only on the parameters, so it is worked out before taking the lock
            // to keep the locked section short.
            string key = null;
            switch (gatePrm.SvkParameters.Protocol)
            {
                case Protocol.Http:
                    key = HttpUrlReserveList.GetHostFromAddress(receiver ? gatePrm.SvkParameters.httpServerFrom : gatePrm.SvkParameters.httpServerTo);
                    break;
                case Protocol.Mq:
                    var prm = new MqParameters(receiver ? gatePrm.SvkParameters.mqAdrFrom() : gatePrm.SvkParameters.mqAdrTo());
                    key = string.Format("{0}:{1}", prm.Host, prm.Port);
                    break;
                default:
                    return null;
            }

            // Lookup and insert happen under one lock so that two threads asking for the same key
            // get the same instance, and Add never meets an existing key.
            lock (HostReserveListsLock)
            {
                AHostReserveList hrl;
                if (HostReserveLists.TryGetValue(key, out hrl))
                    return hrl;

                // Only Http and Mq can reach this point, because the first switch already returned
                // null for every other protocol.
                switch (gatePrm.SvkParameters.Protocol)
                {
                    case Protocol.Http:
                        hrl = new HttpUrlReserveList(key, gatePrm.SvkParameters.ReservedHosts);
                        break;
                    case Protocol.Mq:
                        hrl = new MqServerReserveList(key, gatePrm.SvkParameters.ReservedHosts);
                        break;
                }

                HostReserveLists.Add(key, hrl);
                return hrl;
            }
        }      

        /// <summary>
        /// Runs once before any factory method is used, so every source created here starts with
        /// the default mail sender name.
        /// </summary>
        static MessageSourceCreator()
        {
            ASvkSource.DefaultMailSenderName = Resource.trnsPrmMailName;
        }

        public static IMessageReceiver CreateReceiver(Constants.InterfaceType type, string uri, GateParametersWrapper gatePrm)
        {
            // When ReceiptByPiece is true the plain input wraps the reader; when false the
            // buffered variant wraps the same reader.
            var receiptByPiece = gatePrm.SvkParameters.ReceiptByPiece;
            var hrl = GetHostReserveList(gatePrm, true);
            IMessageReceiver inputChannel = null;
            switch (type)
            {
                case Constants.InterfaceType.SvkMq:
                    var reader = new SvkMqReader(uri, gatePrm.SvkParameters, hrl);
                    if (receiptByPiece)
                        inputChannel = new SvkMqInput(uri, gatePrm, reader);
                    else
                        inputChannel = new BufferedSvkMqInput(uri, gatePrm, reader);
                    break;

                case Constants.InterfaceType.SvkHttp:
                    // The reserve list is null when no reserved hosts are set; the as cast passes
                    // that null on to the reader.
                    var httpreader = new SvkHttpReader(uri, new HttpConnection(gatePrm.SvkParameters), hrl as HttpUrlReserveList);
                    if (receiptByPiece)
                        inputChannel = new SvkHttpInput(uri, gatePrm, httpreader);
                    else
                        inputChannel = new BufferedSvkHttpInput(uri, gatePrm, httpreader);
                    break;
            }
            // Stays null for any interface type other than SvkMq and SvkHttp.
            return inputChannel;
        }

        /// <summary>
        ///     Фабричный метод для создания цепочки обработчика входящих сообщений от ЦАС.
        /// </summary>
        /// <param name="interfaceType">Тип транспорта.</param>
        /// <param name="casTransport">Настройки транспорта.</param>
        /// <param name="channelParameters">Настройки канала приема входящих сообщений.</param>
        /// <returns>Цепочка обработчика входящих сообщений.</returns>
        public static IMessageReceiver CreateCasReceiver(Constants.InterfaceType interfaceType, CasTransportMapper casTransport,
            ICasInputChannelParameters channelParameters)
        {
            // Only AMQP is supported here; any other interface type returns null.
            if (interfaceType == Constants.InterfaceType.Amqp)
            {
                // Username and password are wrapped in lambdas, so decryption happens when the
                // factory reads them rather than when this method runs.
                return AmqpFactory.CreateMessageReceiver(casTransport.Amqp.Authority, channelParameters.InAmqp,
                    casTransport.Amqp.IsSslEnabled, false, new GetPropertyWrapper(() => casTransport.Amqp.DecryptedUsername),
                    new GetPropertyWrapper(() => casTransport.Amqp.DecryptedPassword), casTransport.Amqp.ReceiveTimeout);
            }

            return null;
        }

        /// <summary>
        /// The type is matched as an exact, case-sensitive string against "SVK_MQ" and "SVK_HTTP",
        /// and any other value returns null. The reserve list comes from the "to" address.
        /// </summary>
        public static ASvkMessageSender CreateSender(string type, string uri, GateParametersWrapper gatePrm)
        {
            ASvkMessageSender outputChannel = null;
            var hrl = GetHostReserveList(gatePrm, false);
            switch (type)
            {
                case "SVK_MQ":
                    outputChannel = new SvkMqOutput(uri, gatePrm, new SvkMqWriter(uri, gatePrm.SvkParameters, hrl));
                    break;
                case "SVK_HTTP":
                    outputChannel = new SvkHttpOutput(uri, gatePrm, new SvkHttpWriter(uri, new HttpConnection(gatePrm.SvkParameters), hrl as HttpUrlReserveList));
                    break;
            }
            return outputChannel;
        }

        /// <summary>
        /// Фабричный метод для создания цепочки отправки ответного сообщения в ЦАС.
        /// </summary>
        /// <param name="type">Тип транспорта.</param>
        /// <param name="casTransport">Настройки транспорта.</param>
        /// <param name="sourceName">Название отправителя.</param>
        /// <returns>Цепочка отправки ответного сообщения в ЦАС.</returns>
        public static IMessageSender CreateCasSender(Constants.InterfaceType type, CasTransportMapper casTransport, string sourceName)
        {
            if (type == Constants.InterfaceType.Amqp)
            {
                // Credentials use the same lazy lambdas as CreateCasReceiver; the durability flag
                // is taken from the AMQP settings.
                return AmqpFactory.CreateMessageSender(casTransport.Amqp.Authority, sourceName,
                    casTransport.Amqp.IsSslEnabled, false, casTransport.Amqp.IsDurableEnabled,
                    new GetPropertyWrapper(() => casTransport.Amqp.DecryptedUsername),
                    new GetPropertyWrapper(() => casTransport.Amqp.DecryptedPassword));
            }

            return null;
        }
    }
}
