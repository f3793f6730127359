using System;

using obveza.Transport;

using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.Constants;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// Сведения о ПО уровня клиента Transport
    /// </summary>
    public class TransportMapper
        : SectionMapperBase
    {
        /// <summary>
        /// Option keys are the literal names in the "Transport" section, so renaming one orphans
        /// the value already stored in existing config files.
        /// </summary>
        private static readonly string _outOption = "Out";
        private static readonly string _outEnabledOption = "OutEnabled";

        private static readonly string _inOption = "In";
        private static readonly string _inEnabledOption = "InEnabled";

        private static readonly string _infoOption = "Info";
        private static readonly string _infoEnabledOption = "InfoEnabled";

        private static readonly string _refreshIntervalSendOption = "RefreshIntervalSend";
        private static readonly string _pauseBetweenFailureSendOption = "PauseBetweenFailureSend";
        private static readonly string _timeoutSendOption = "TimeoutSend";
        private static readonly string _refreshIntervalOption = "RefreshInterval";

        private static readonly string _useSvkSndOption = "UseSVKSnd";
        private static readonly string _useSvkRcvOption = "UseSVKRcv";

        private static readonly string _protocolOption = "Protocol";

        public override string SectionName => "Transport";

        public TransportMapper(BeltatraCfgData configReader)
            : base(configReader)
        { }

        /// <summary>
        /// Папка для исходящих системных сообщений(отправляемых в адрес АС абонента сети СВК)
        /// </summary>
        public string Out
        {
            get => GetOption(_outOption);
            set => SetOption(_outOption, value);
        }

        /// <summary>
        /// Использовать Out SVK
        /// </summary>
        public bool OutEnabled
        {
            get => GetTrueForOne(_outEnabledOption);
            set => SetBooleanOption(_outEnabledOption, value);
        }

        /// <summary>
        /// Папка для принимаемых из сети СВК системных сообщений(поступающих в адрес клиента)
        /// </summary>
        public string In
        {
            get => GetOption(_inOption);
            set => SetOption(_inOption, value);
        }

        /// <summary>
        /// Использовать In SVK
        /// </summary>
        public bool InEnabled
        {
            get => GetTrueForOne(_inEnabledOption);
            set => SetBooleanOption(_inEnabledOption, value);
        }

        /// <summary>
        /// Папка для исходящих пользовательских сообщений(отправляемых в сеть СВК)
        /// </summary>
        public string Info
        {
            get => GetOption(_infoOption);
            set => SetOption(_infoOption, value);
        }

        /// <summary>
        /// Использовать Info SVK
        /// </summary>
        public bool InfoEnabled
        {
            get => GetTrueForOne(_infoEnabledOption);
            set => SetBooleanOption(_infoEnabledOption, value);
        }

        /// <summary>
        /// Время в секундах ожидания следующего исходящего сообщения при отправке основного пакета
        /// </summary>
        public string RefreshIntervalSend
        {
            // The value is kept as text in seconds, and nothing here parses it or enforces a lower
            // bound.
            get => GetOption(_refreshIntervalSendOption);
            set => SetOption(_refreshIntervalSendOption, value);
        }

        /// <summary>
        /// Время в секундах ожидания до переотправки сообщений в случае неудачной отправки в прошлый раз
        /// </summary>
        public string PauseBetweenFailureSend
        {
            get => GetOption(_pauseBetweenFailureSendOption);
            set => SetOption(_pauseBetweenFailureSendOption, value);
        }

        /// <summary>
        /// Время в секундах после которого сообщение будет перемещаться из папки Send в Unsent,
        /// если сообщение не будет отправлено за данный период времени
        /// </summary>
        public string TimeoutSend
        {
            // Nothing in this setter checks TIMEOUT_SEND_MINIMUM, so callers that need the minimum
            // must apply it themselves.
            get => GetOption(_timeoutSendOption);
            set => SetOption(_timeoutSendOption, value);
        }

        /// <summary>
        /// Период в секундах опроса папки Out при создании основного пакета.
        /// </summary>
        public string RefreshInterval
        {
            get => GetOption(_refreshIntervalOption);
            set => SetOption(_refreshIntervalOption, value);
        }

        /// <summary>
        /// Флаг использования SVK при отправке.
        /// </summary>
        public bool UseSvkSnd
        {
            get => GetTrueForOne(_useSvkSndOption);
            set => SetBooleanOption(_useSvkSndOption, value);
        }

        /// <summary>
        /// Использовать SVK-адрес при отправке сообщения
        /// </summary> 
        public bool UseSvkRcv
        {
            get => GetTrueForOne(_useSvkRcvOption);
            set => SetBooleanOption(_useSvkRcvOption, value);
        }

        /// <summary>
        /// МСП, используемый для отправки файлов
        /// </summary>
        public Protocol Protocol
        {
            // The stored integer is cast to Protocol without validation, so an unknown number
            // still becomes a Protocol value.
            get => (Protocol)GetOption(_protocolOption, Convert.ToInt32);
            // The value is written as a decimal number so that the getter's Convert.ToInt32 can
            // read it back.
            set => SetOption(_protocolOption, ((int)value).ToString("D"));
        }

        /// <summary>
        /// Минимальный тайм-аут(с) для отправки файла.
        /// </summary>
        public const int TIMEOUT_SEND_MINIMUM = 5;
    }
}
