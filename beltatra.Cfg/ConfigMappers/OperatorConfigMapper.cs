/*
 * Keeps the operator config, which lives apart from the main config, as a single instance whose
 * reader the static Processing and ClientInfo mappers also use. UseHistoricalData and CreateFile
 * seed that file from the main config's processing date and UIC, then save through the shared
 * reader. CheckHashCfg confirms the file exists and that a fresh reader can load it.
 */
using System;

using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.SectionMappers;

namespace beltatra.Cfg.ConfigMappers
{
    public class OperatorConfigMapper : ConfigMapperBase
    {
        #region Singleton

        public static OperatorConfigMapper Instance { get; } = new OperatorConfigMapper();

        #endregion

        /// <summary>
        /// Both mappers are assigned by the private constructor that the Instance initializer runs,
        /// after the base constructor has stored the reader, so they share Instance's reader.
        /// </summary>
        public static OperatorProcessingMapper Processing { get; private set; }

        public static OperatorClientInfoMapper ClientInfo { get; private set; }

        public static void UseHistoricalData()
        {
            // Seeding runs when either value is missing, so a set date with an empty UIC still
            // passes and then only the UIC is copied.
            if (Processing.ProcessingDate == DateTime.MinValue || string.IsNullOrEmpty(ClientInfo.Uic))
            {
                UseHistoricalDataAndSave();
            }
        }

        public static void CreateFile()
        {
            UseHistoricalDataAndSave();
        }

        private static void UseHistoricalDataAndSave()
        {
            // The date is copied only when the operator file has none, and the UIC only when the
            // main config has one, so an opened day or an existing operator UIC is never blanked.
            if (Processing.ProcessingDate == DateTime.MinValue)
                Processing.ProcessingDate = beltatraCfg.Processing.ProcessingDate;

            if (!string.IsNullOrEmpty(beltatraCfg.ClientInfo.Uic))
            {
                ClientInfo.Uic = beltatraCfg.ClientInfo.Uic;
            }

            Instance.Save();
        }

        public override void CheckHashCfg()
        {
            CheckFileExisting();

            new OperatorCfgData(Constants.CfgConstants.OPERATOR_CONFIG_FILENAME)
                .Load();
        }

        private OperatorConfigMapper()
            : base(new OperatorCfgData(Constants.CfgConstants.OPERATOR_CONFIG_FILENAME))
        {
            Processing = new OperatorProcessingMapper(_configReader);
            ClientInfo = new OperatorClientInfoMapper(_configReader);
        }
    }
}
