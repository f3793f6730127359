/*
 * Maps a transport section whose name the caller supplies, plus a nested AMQP section named after
 * it, so section X gets XAmqp.
 */
using System;

using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.Constants;

namespace beltatra.Cfg.SectionMappers
{
    public sealed class CasTransportMapper : SectionMapperBase
    {
        private static readonly string _channelTypeOption = "InterfaceType";
        private static readonly string _amqpOption = "Amqp";

        public override string SectionName { get; }

        /// <summary>
        /// Тип интерфейса
        /// </summary>
        public InterfaceType InterfaceType
        {
            // The value is stored as a decimal integer, and the cast back does not check that the
            // number is a defined InterfaceType member.
            get => (InterfaceType)GetOption(_channelTypeOption, Convert.ToInt32);
            set => SetOption(_channelTypeOption, ((int)value).ToString("D"));
        }

        public AmqpMapper Amqp { get; private set; }

        public CasTransportMapper(IConfigReader configReader, string sectionName)
            : base(configReader)
        {
            SectionName = sectionName;
            Amqp = new AmqpMapper(configReader, $"{sectionName}{_amqpOption}");
        }
    }
}
