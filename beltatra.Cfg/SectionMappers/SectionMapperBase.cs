/*
 * Base for all section mappers. Each derived class names its section through SectionName, and
 * every helper here forwards that name plus an option key to the shared IConfigReader. Reads and
 * writes go to the reader on every call, and nothing is cached at this level. RemoveSection drops
 * the whole section under the same name.
 */
using System;
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    public abstract class SectionMapperBase
    {
        protected SectionMapperBase(IConfigReader configReader)
        {
            _configReader = configReader;
        }

        public abstract string SectionName { get; }

        /// <summary>
        /// The converter receives the raw string exactly as the reader returns it, so it must
        /// handle null or empty text itself; derived getters use this to supply defaults.
        /// </summary>
        protected T GetOption<T>(string optionName, Func<string, T> converter)
        {
            string optionValue = _configReader.Get(SectionName, optionName);
            return converter(optionValue);
        }

        protected string GetOption(string optionName) => _configReader.Get(SectionName, optionName);

        protected bool GetTrueForOne(string optionName) => _configReader.Get(SectionName, optionName).ToTrueForOne();

        protected bool GetTrueForOneOrNull(string optionName) => _configReader.Get(SectionName, optionName).ToTrueForOneOrNull();

        protected string[] GetArrayOption(string optionName) => _configReader.GetArray(SectionName, optionName);

        /// <summary>
        /// Writes the value's ToString form, or null for a null value; ints are stored in their
        /// default ToString form. The in modifier only passes the argument as a read-only
        /// reference.
        /// </summary>
        protected void SetOption<T>(string optionName, in T optionValue) => _configReader.Set(SectionName, optionName, optionValue?.ToString());

        protected void SetBooleanOption(string optionName, in bool optionValue) => _configReader.Set(SectionName, optionName, optionValue.ToDigitString());

        protected void SetArrayOption(string optionName, string[] optionValueArray) => _configReader.SetArray(SectionName, optionName, optionValueArray);

        public void RemoveSection() => _configReader.Remove(SectionName);


        internal const string NOTIFICATION_OPTION = "SendNotification";

        private readonly IConfigReader _configReader;
    }
}
