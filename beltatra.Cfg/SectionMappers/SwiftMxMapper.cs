/*
 * Maps the SwiftMx section of the main config to typed properties, each one reading and writing a
 * single option key through the SectionMapperBase helpers. Folder paths and the refresh interval
 * stay raw strings, flags go through GetTrueForOne and SetBooleanOption, and integer options are
 * parsed with Convert.ToInt32.
 */
using System;

using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// Сведения о ПО уровня клиента SwfitMx
    /// </summary>
    public sealed class SwiftMxMapper 
        : SectionMapperBase,
          ICasInOutChannelParameters,
          ICasInputChannelParameters,
          ICasOutputChannelParameters,
          ICasOutputChannelParametersEx
    {
        /// <summary>
        /// These keys are the literal option names in the config section, so renaming one leaves
        /// values stored under the old name unread.
        /// </summary>
        private static readonly string _inOption = "In";
        private static readonly string _inAmqpOption = "InAmqp";
        private static readonly string _inEnabledOption = "InEnabled";
        private static readonly string _outOption = "Out";
        private static readonly string _outAmqpOption = "OutAmqp";
        private static readonly string _outEnabledOption = "OutEnabled";

        private static readonly string _subfoldersAmountOption = "SubfoldersAmount";
        private static readonly string _subfoldersEnabledOption = "SubfoldersEnabled";

        private static readonly string _sendNotificationOption = "SendNotification";
        private static readonly string _refreshIntervalOption = "RefreshInterval";

        private static readonly string _sizeOption = "Size";
        private static readonly string _sizeCheckOption = "SizeCheck";

        private static readonly string _countOption = "Count";
        private static readonly string _countCheckOption = "CountCheck";

        /// <summary>
        /// Fixed section name; every option key below is looked up inside it.
        /// </summary>
        public override string SectionName => "SwiftMx";

        /// <summary>
        /// Входящие сообщения по HTTP
        /// </summary>
        public string In
        {
            get => GetOption(_inOption);
            set => SetOption(_inOption, value);
        }

        /// <summary>
        /// Входящие сообщений по AMQP_1.0
        /// </summary>
        public string InAmqp
        {
            get => GetOption(_inAmqpOption);
            set => SetOption(_inAmqpOption, value);
        }

        /// <summary>
        /// Наличие входящих файлов по SVK HTTP
        /// </summary>
        public bool InEnabled
        {
            // Flag getters hand parsing to GetTrueForOne, so which stored text counts as true is
            // decided there and not in this class.
            get => GetTrueForOne(_inEnabledOption);
            set => SetBooleanOption(_inEnabledOption, value);
        }

        /// <summary>
        /// Исходящие сообщения по HTTP
        /// </summary>
        public string Out
        {
            get => GetOption(_outOption);
            set => SetOption(_outOption, value);
        }

        /// <summary>
        /// Исходящие сообщения по AMQP_1.0
        /// </summary>
        public string OutAmqp
        {
            get => GetOption(_outAmqpOption);
            set => SetOption(_outAmqpOption, value);
        }

        /// <summary>
        /// Использовать для Исходящего SVK
        /// </summary>
        public bool OutEnabled
        {
            get => GetTrueForOne(_outEnabledOption);
            set => SetBooleanOption(_outEnabledOption, value);
        }

        /// <summary>
        /// Количество поддиректорий
        /// </summary>
        public int SubfoldersAmount
        {
            // A null or empty value falls back to 2, and any other text must parse as an int or
            // Convert.ToInt32 throws FormatException.
            get => GetOption(_subfoldersAmountOption, value => string.IsNullOrEmpty(value)
                ? 2
                : Convert.ToInt32(value));
            // Writes use the int overload of SetOption, while reads go through the string getter
            // and a converter.
            set => SetOption(_subfoldersAmountOption, value);
        }

        /// <summary>
        /// Использовать вложенные подпапки
        /// </summary>
        public bool SubfoldersEnabled
        {
            get => GetTrueForOne(_subfoldersEnabledOption);
            set => SetBooleanOption(_subfoldersEnabledOption, value);
        }

        /// <summary>
        /// Уведомлять об устаревших сообщениях. Копия AC Notifications
        /// </summary> 
        public bool SendNotification
        {
            get => GetTrueForOne(_sendNotificationOption);
            set => SetBooleanOption(_sendNotificationOption, value);
        }

        /// <summary>
        /// Интервал обработки сообщений в папке
        /// </summary>
        public string RefreshInterval
        {
            // Kept as a string, so no range or format check happens here.
            get => GetOption(_refreshIntervalOption);
            set => SetOption(_refreshIntervalOption, value);
        }

        /// <summary>
        /// Проверка размера видимого сообщения
        /// </summary>
        public bool SizeCheck
        {
            get => GetTrueForOne(_sizeCheckOption);
            set => SetBooleanOption(_sizeCheckOption, value);
        }

        /// <summary>
        /// Размер видимого сообщения
        /// </summary>
        public int Size
        {
            // Unlike SubfoldersAmount there is no default: Convert.ToInt32 returns 0 for a null
            // string but throws FormatException for an empty one.
            get => Convert.ToInt32(GetOption(_sizeOption));
            set => SetOption(_sizeOption, value);
        }

        /// <summary>
        /// Проверка видимого количества сообщений
        /// </summary>
        public bool CountCheck
        {
            get => GetTrueForOne(_countCheckOption);
            set => SetBooleanOption(_countCheckOption, value);
        }

        /// <summary>
        /// Количество видимых сообщений
        /// </summary>
        public int Count
        {
            // Parsed the same way as Size, so an empty Count throws while a null value reads as 0.
            get => Convert.ToInt32(GetOption(_countOption));
            set => SetOption(_countOption, value);
        }

        /// <summary>
        /// Takes BeltatraCfgData rather than any IConfigReader, so this section can be bound only
        /// to a main-config reader.
        /// </summary>
        public SwiftMxMapper(BeltatraCfgData configReader)
            : base(configReader)
        { }
    }
}
