/*
 * Builds unloaders that write files into output folders, turning each channel's parameters into an
 * OutputFolder and sharing one FileEraser among some of them. Init must run before any Create
 * method: it sets the action name and creates the eraser, and a factory used without it passes a
 * null eraser and an empty name.
 */
using beltatra.Cfg.SectionMappers;
using beltatra.Common.Tools;
using beltatra.Gate.Properties;

namespace beltatra.Gate.Unloading
{
    /// <summary>
    /// Фабрика выгрузчиков файлов для доставки в файловую почту
    /// </summary>
    internal class FolderUnloaderFactory : AUnloaderFactory
    {
        /// <summary>
        /// One instance per Init call, shared by the agent, own and UFEBS unloaders.
        /// </summary>
        private FileEraser _fileEraser;

        public override void Init(string actionName)
        {
            base.Init(actionName);
            _fileEraser = new FileEraser(_actionName);
        }

        /// <summary>
        /// Primary-channel overload that passes only the enabled flag and path; the matching
        /// channel parameters property must be set beforehand, as it is dereferenced here.
        /// </summary>
        private static OutputFolder CreateOutputFolder(ICasOutputChannelParameters channelParameters)
        {
            return new OutputFolder(channelParameters.OutEnabled, channelParameters.Out);
        }

        /// <summary>
        /// Extended overload that also passes whether subfolders are enabled and how many.
        /// </summary>
        private static OutputFolder CreateOutputFolder(ICasOutputChannelParametersEx channelParameters)
        {
            return new OutputFolder(channelParameters.OutEnabled, channelParameters.Out, channelParameters.SubfoldersEnabled, channelParameters.SubfoldersAmount);
        }



        public override IPrimaryUnloader CreateAgentUnloader()
        {
            // Only the agent unloader sets IsNeedCreateFolder, so its target folder is created on
            // demand; it also has no title, so its Init writes no log line.
            return new PrimaryFolderUnloader(_actionName, CreateOutputFolder(AgentChannelParameters), _fileEraser) { IsNeedCreateFolder = true };
        }

        public override IAdditionalUnloader CreateOwnUnloader()
        {
            return new EnclosuresFolderUnloader(_actionName, Resource.OutputOwnFormat, CreateOutputFolder(OwnChannelParameters), _fileEraser);
        }

        public override IAdditionalUnloader CreateSwiftUnloader()
        {
            // The SWIFT and SWIFT MX unloaders are given no eraser.
            return new EnclosuresFolderUnloader(_actionName, Resource.OutputSWIFT, CreateOutputFolder(SwiftChannelParameters), null);
        }
        public override IAdditionalUnloader CreateSwiftMxUnloader()
        {
            return new EnclosuresFolderUnloader(_actionName, Resource.OutputSwiftMx, CreateOutputFolder(SwiftMxChannelParameters), null);
        }

        public override IPrimaryUnloader CreateUfebsUnloader()
        {
            return new PrimaryFolderUnloader(_actionName, Resource.OutputUFEBS, CreateOutputFolder(UfebsChannelParameters), _fileEraser);
        }

        public override IAdditionalUnloader CreateServiceOfficeUnloader(Cfg.ServiceOfficeClientInfo clientInfo)
        {
            return new ServiceOfficeFolderUnloader(Resource.ServiceOfficeIncomingMessagesPerforming, clientInfo.FolderForReceived);
        }

        public override IAdditionalUnloader CreateServiceOfficeNotificationsUnloader(Cfg.ServiceOfficeClientInfo clientInfo)
        {
            // The notifications folder is always enabled, whatever the channel settings say.
            return new EnclosuresFolderUnloader(_actionName, new Common.Tools.OutputFolder(true, clientInfo.FolderForReceived));
        }
    }
}
