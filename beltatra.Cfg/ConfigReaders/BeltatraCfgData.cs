/*
 * Binds the main configuration files in the Cfg folder to the IConfigReader interface that section
 * mappers use, forwarding each interface member to the CfgData member of the same name. Every
 * instance gets the class's one hash calculator and sends CfgData's log output to
 * beltatraCfg.LogInfo.
 */
using obveza.Tools;

using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;

using System;

namespace beltatra.Cfg.ConfigReaders
{
    public sealed class BeltatraCfgData : CfgData, IConfigReader
    {
        /// <summary>
        /// Static, so every reader of this class shares one calculator instance.
        /// </summary>
        private static SignaturaHashCalculator _hashCalculator = new SignaturaHashCalculator();

        internal BeltatraCfgData(String filename)
            : base(Directories.Common.Cfg, filename, _hashCalculator)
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
