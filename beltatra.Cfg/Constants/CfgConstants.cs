/*
 * Gathers the configuration file names, the operator subfolder, the id file path, display labels
 * for transport channel types and message size limits for the configuration code.
 */
using beltatra.Cfg.Helpers;
using beltatra.Cfg.Properties;

using System.Collections.Generic;
using System.IO;

namespace beltatra.Cfg.Constants
{
    public static class CfgConstants
    {
        #region Application level

        public const string APPLICATION_PREFIX = "arms";
        public const string ASSEMBLY_PREFIX = "";

        /// <summary>
        /// With the arms prefix this gives arms.hash, and the main config name below gives
        /// arms.cfg.
        /// </summary>
        public const string APPLICATION_HASH_FILE = APPLICATION_PREFIX + ".hash";

        public const string MAIN_CONFIG_FILENAME = APPLICATION_PREFIX + ".cfg";
        public const string STARTUP_CONFIG_FILENAME = "startup.cfg";

        #endregion

        #region Operator Config

        public const string OPERATOR_CONFIG_FOLDER = "Operator";
        public const string OPERATOR_CONFIG_FILENAME = "operator.cfg";

        #endregion

        #region Independence Level

        private const string ID_FILENAME = "id";

        /// <summary>
        /// Resolved once at type initialization from Directories.Common.Data, giving
        /// Root\Cfg\Data\id.
        /// </summary>
        public static readonly string IdFileFullPath = Path.Combine(Directories.Common.Data, ID_FILENAME);

        #endregion

        public static readonly IReadOnlyDictionary<InterfaceType, string> ChannelTypes = new Dictionary<InterfaceType, string>
        {
            {InterfaceType.File, Resource.FileSystem},
            {InterfaceType.SVK_HTTP, "HTTP"},
            {InterfaceType.AMQP, "AMQP 1.0"},
            {InterfaceType.MQ, "IBM MQ"}
        };

        /// <summary>
        /// Static initializers run in declaration order, so ChannelTypes must stay above this field
        /// or these lookups would hit a null dictionary.
        /// </summary>
        public static readonly IReadOnlyDictionary<InterfaceType, string> CasChannelTypes = new Dictionary<InterfaceType, string>
        {
            { InterfaceType.File, ChannelTypes[InterfaceType.File] },
            { InterfaceType.AMQP, ChannelTypes[InterfaceType.AMQP] }
        };

        public const long AC_ED_MAX_MESSAGE_SIZE = 10 * 1048576;
        /// <summary>
        /// 1000 * 1048576 is int arithmetic giving 1,048,576,000 bytes, still below int.MaxValue,
        /// before it widens to long; the limit above is 10,485,760 bytes.
        /// </summary>
        public const long TG_ED_MAX_UNPACKED_MESSAGE_SIZE = 1000 * 1048576;
        public const int MEGABYTE = 1048576;
    }

    public static class UicConst
    {
        public static readonly string UIC_PREFIX = "uic:";
        public static readonly int UIC_PREFIX_LENGTH = UIC_PREFIX.Length;
        public static readonly int UIC_LENGTH = 10;
    }
}
