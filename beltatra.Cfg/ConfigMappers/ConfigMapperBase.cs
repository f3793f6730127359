using obveza.Tools;
using obveza.Logs;

using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.Helpers;
using beltatra.Cfg.Properties;
using System;
using beltatra.Cfg.SectionMappers;

namespace beltatra.Cfg.ConfigMappers
{
    /// <summary>
    /// Базовый класс конфигурации, содержащей настройки старших сетей участника
    /// </summary>
    public abstract class ConfigMapperBase : IConfigMapper
    {
        protected ConfigMapperBase(IConfigReader configReader)
        {
            _configReader = configReader;
        }

        protected IConfigReader _configReader;

        /// <summary>
        /// Проверить хеш конфига
        /// </summary>
        public abstract void CheckHashCfg();

        /// <summary>
        /// Logging failures are swallowed so that reporting an error can never replace the original
        /// exception.
        /// </summary>
        protected void LogInfo(string message)
        {
            try
            {
                ObvezaLog.Print(LogMsgTypes.Info, Resource.beltatraCfgConfigurationCaption, message);
            }
            catch (Exception)
            {
            }
        }

        protected void CheckFileExisting()
        {
            if (!Directories.IsFileExists(_configReader.ConfigFolder, _configReader.ConfigFileName))
            {
                // The message shows only the file name, not the folder that was searched.
                throw new ObvezaApplicationException(string.Format(Resource.beltatraCfgConfFileNotFoundException, _configReader.ConfigFileName));
            }
        }


        /// <summary>
        /// Done saves what was changed and not saved yet, then drops the reader, so any later Save
        /// becomes a no-op while Init would throw NullReferenceException.
        /// </summary>
        public void Done()
        {
            if ((_configReader as PersistentObject)?.Modified == true)
                _configReader.Save();

            _configReader = null;
        }

        public void Save()
        {
            _configReader?.Save();
        }

        public virtual void Init()
        {
            try
            {
                // The existence check runs first, so a missing file raises the clear not-found
                // message rather than a load error.
                CheckFileExisting();

                // Clear runs before Load, so values from an earlier load do not survive a reload.
                _configReader.Clear(false);
                _configReader.Load();
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown with throw, which keeps the original stack
                // trace.
                LogInfo(ex.ToString());
                throw;
            }
        }
    }
}
