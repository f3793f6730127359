/*
 * Builds one unloader per delivery channel; each Create method reads the channel parameters set on
 * the matching property, and service-office unloaders are built per client from its settings.
 */
using beltatra.Cfg;
using beltatra.Cfg.SectionMappers;

namespace beltatra.Gate.Unloading
{
    /// <summary>
    /// Фабрика выгрузчиков
    /// </summary>
    public interface IUnloaderFactory
    {
        /// <summary>
        /// Call before any Create method; implementations keep the action name for logging and may
        /// set up shared helpers here.
        /// </summary>
        void Init(string actionName);

        ICasOutputChannelParameters AgentChannelParameters { get; set; }

        IPrimaryUnloader CreateAgentUnloader();

        ICasOutputChannelParametersEx OwnChannelParameters { get; set; }

        IAdditionalUnloader CreateOwnUnloader();

        ICasOutputChannelParametersEx SwiftChannelParameters { get; set; }

        IAdditionalUnloader CreateSwiftUnloader();

        ICasOutputChannelParametersEx SwiftMxChannelParameters { get; set; }

        IAdditionalUnloader CreateSwiftMxUnloader();

        ICasOutputChannelParametersEx UfebsChannelParameters { get; set; }

        IPrimaryUnloader CreateUfebsUnloader();

        IAdditionalUnloader CreateServiceOfficeUnloader(ServiceOfficeClientInfo clientInfo);

        IAdditionalUnloader CreateServiceOfficeNotificationsUnloader(ServiceOfficeClientInfo clientInfo);
    }
}
