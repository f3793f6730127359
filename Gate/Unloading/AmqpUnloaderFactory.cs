/*
 * Builds unloaders that send through the AMQP transport given to the constructor, pairing each
 * channel with its output title and channel parameters. For the service-office channels the
 * client's settings choose between an AMQP queue and a folder, so one factory can return either
 * kind.
 */
namespace beltatra.Gate.Unloading
{
    using beltatra.Cfg;
    using beltatra.Cfg.SectionMappers;
    using beltatra.Gate.Properties;

    /// <summary>
    /// Фабрика выгрузчиков файлов с использованием Amqp транспорта
    /// </summary>
    internal class AmqpUnloaderFactory : AUnloaderFactory
    {
        /// <summary>
        /// Shared by every AMQP unloader this factory creates.
        /// </summary>
        private readonly CasTransportMapper _casTransport;

        public AmqpUnloaderFactory(CasTransportMapper casTransport)
        {
            _casTransport = casTransport;
        }

        public override IPrimaryUnloader CreateAgentUnloader()
        {
            // The agent unloader gets an empty title, unlike the UFEBS one, which gets its output
            // title.
            return new PrimaryAmqpUnloader(_actionName, string.Empty, _casTransport, AgentChannelParameters);
        }

        public override IAdditionalUnloader CreateOwnUnloader()
        {
            return new EnclosuresAmqpUnloader(_actionName, Resource.OutputOwnFormat, _casTransport, OwnChannelParameters);
        }

        public override IAdditionalUnloader CreateSwiftUnloader()
        {
            return new EnclosuresAmqpUnloader(_actionName, Resource.OutputSWIFT, _casTransport, SwiftChannelParameters);
        }

        public override IAdditionalUnloader CreateSwiftMxUnloader()
        {
            return new EnclosuresAmqpUnloader(_actionName, Resource.OutputSwiftMx, _casTransport, SwiftMxChannelParameters);
        }

        public override IPrimaryUnloader CreateUfebsUnloader()
        {
            return new PrimaryAmqpUnloader(_actionName, Resource.OutputUFEBS, _casTransport, UfebsChannelParameters);
        }

        public override IAdditionalUnloader CreateServiceOfficeUnloader(ServiceOfficeClientInfo clientInfo)
        {
            // A null or empty receiving queue means the client takes files from its folder, so
            // FolderForReceived is used instead of AMQP.
            if (string.IsNullOrEmpty(clientInfo.AmqpReceivingQueue))
            {
                return new ServiceOfficeFolderUnloader(Resource.ServiceOfficeIncomingMessagesPerforming, clientInfo.FolderForReceived);
            }

            return new ServiceOfficeAmqpUnloader(Resource.ServiceOfficeIncomingMessagesPerforming, _casTransport, clientInfo.AmqpReceivingQueue);
        }

        public override IAdditionalUnloader CreateServiceOfficeNotificationsUnloader(ServiceOfficeClientInfo clientInfo)
        {
            // Same queue check as above; the folder fallback is built as an always-enabled
            // OutputFolder.
            if (string.IsNullOrEmpty(clientInfo.AmqpReceivingQueue))
            {
                return new EnclosuresFolderUnloader(_actionName, new Common.Tools.OutputFolder(true, clientInfo.FolderForReceived));
            }

            return new EnclosuresAmqpUnloader(_actionName, _casTransport, clientInfo.AmqpReceivingQueue);
        }
    }
}
