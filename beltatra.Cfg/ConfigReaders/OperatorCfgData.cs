/*
 * Gives the operator config files the same IConfigReader surface as the main config, with each
 * interface call passed unchanged to CfgData.
 */
using obveza.Tools;

using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;

using System;
using System.IO;

namespace beltatra.Cfg.ConfigReaders
{
    /// <summary>
    /// This is identical to BeltatraCfgData except that its files live in the Operator subfolder of
    /// Cfg.
    /// </summary>
    public sealed class OperatorCfgData : CfgData, IConfigReader
    {
        /// <summary>
        /// Static fields belong to each class, so this is a separate calculator from the one
        /// BeltatraCfgData holds, shared only by operator readers.
        /// </summary>
        private static SignaturaHashCalculator _hashCalculator = new SignaturaHashCalculator();

        /// <summary>
        /// The folder resolves to Root\Cfg\Operator, and because Directories.Common.Cfg is a
        /// computed getter, the path is rebuilt from Directories.Root on each construction.
        /// </summary>
        internal OperatorCfgData(String filename) : base(Path.Combine(Directories.Common.Cfg, Constants.CfgConstants.OPERATOR_CONFIG_FOLDER), filename, _hashCalculator)
        {
            PrintToLog = new PrintMessageToLogMethod(beltatraCfg.LogInfo);
        }

        #region IConfigReader

        string IConfigReader.ConfigFileName => ConfigFileName;

        string IConfigReader.ConfigFolder => ConfigFolder;

        void IConfigReader.Save() => Save();

        void IConfigReader.Load() => Load();

        string IConfigReader.Get(string sectionName, string optionName) => Get(sectionName, optionName);

        string[] IConfigReader.GetArray(string sectionName, string optionNamePrefix) =>
            GetArray(sectionName, optionNamePrefix);

        void IConfigReader.Set(string sectionName, string optionName, string optionValue) =>
            Set(sectionName, optionName, optionValue);

        void IConfigReader.SetArray(string sectionName, string optionNamePrefix, string[] optionValueCollection) =>
            SetArray(sectionName, optionNamePrefix, optionValueCollection);

        #endregion
    }
}
