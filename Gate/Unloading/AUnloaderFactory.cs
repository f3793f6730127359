/*
 * Holds what every unloader factory shares: the action name used in log records and the
 * per-channel output parameters, while subclasses decide which unloader to build for each channel.
 * Callers set the parameter properties and call Init before any Create method, since subclasses
 * read both when building.
 */
using beltatra.Cfg.SectionMappers;

namespace beltatra.Gate.Unloading
{
    /// <summary>
    /// Фабрика выгрузчиков
    /// </summary>
    internal abstract class AUnloaderFactory : IUnloaderFactory
    {
        #region Члены IUnloaderFactory

        public abstract IPrimaryUnloader CreateAgentUnloader();
        public abstract IAdditionalUnloader CreateOwnUnloader();
        public abstract IAdditionalUnloader CreateSwiftUnloader();
        public abstract IAdditionalUnloader CreateSwiftMxUnloader();
        public abstract IPrimaryUnloader CreateUfebsUnloader();
        public abstract IAdditionalUnloader CreateServiceOfficeNotificationsUnloader(Cfg.ServiceOfficeClientInfo clientInfo);

        /// <summary>
        /// Only stores the name; overrides call this first so _actionName is set before they build
        /// on it.
        /// </summary>
        public virtual void Init(string actionName)
        {
            _actionName = actionName;
        }

        #endregion

        public abstract IAdditionalUnloader CreateServiceOfficeUnloader(Cfg.ServiceOfficeClientInfo clientInfo);

        #region Свойства

        public ICasOutputChannelParameters AgentChannelParameters { get; set; }
        public ICasOutputChannelParametersEx OwnChannelParameters { get; set; }
        public ICasOutputChannelParametersEx SwiftChannelParameters { get; set; }
        public ICasOutputChannelParametersEx SwiftMxChannelParameters { get; set; }
        public ICasOutputChannelParametersEx UfebsChannelParameters { get; set; }

        #endregion

        /// <summary>
        /// Empty until Init runs, so unloaders created earlier get an empty action name.
        /// </summary>
        protected string _actionName = string.Empty;
    }
}
