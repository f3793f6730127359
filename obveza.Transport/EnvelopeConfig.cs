using obveza.Tools;

namespace obveza.Transport
{
    /// <summary>
    /// Конфигурация параметров преобразования в конверт
    /// </summary>
    public class EnvelopeConfig : ConfigSection
    {
        /// <summary>
        /// Prefix used by ConfigSection for this section's subsections.
        /// </summary>
        private const string subSectionPrefix = "env-";

        /// <summary>
        /// Нужно ли шифровать сообщение
        /// </summary>
        public bool UseCrypt { get; set; } = true;
        /// <summary>
        /// Нужно ли упаковывать сообщение в ZIP-архив
        /// </summary>
        public bool UsePack { get; set; } = true; 
        /// <summary>
        /// Нужно ли включать в сообщение в XML-конверт вместе с самим сообщением имя файла
        /// </summary>
        public bool UseLegacyName { get; set; }
        /// <summary>
        /// Нужно ли включать в сообщение в XML-конверт вместе с самим сообщением запрос на подтверждение
        /// </summary>
        public bool UseAckRequest { get; set; }
        /// <summary>
        /// Нужно ли включать в сообщение в XML-конверт вместе с самим сообщением номер последовательности
        /// </summary>
        public bool UseSequence { get; set; }
        /// <summary>
        /// Начальное значение счетчика номеров последовательностей 
        /// </summary>
        public long SeqNumberSeed { get; set; }
        /// <summary>
        /// Нужно ли включать в сообщение в XML-конверт внутренний ID
        /// </summary>
        public bool UseMsgID { get; set; }

        /// <summary>
        /// Использовать вместо MessageID технологическое поле ApplicationMessageId (если оно не пустое), при создании контрольной карточки
        /// </summary>
        public bool UseAppMsgID { get; set; }


        /// <summary>
        /// Адресат
        /// </summary>
        public string To { get; set; }
        /// <summary>
        /// Источник
        /// </summary>
        public string From { get; set; }
        /// <summary>
        /// Тип данных
        /// </summary>
        public string MessageType { get; set; }
        /// <summary>
        /// Режим обработки документа
        /// </summary>
        public string Priority { get; set; }
        /// <summary>
        /// Flag paired with Priority; it is not read in this class.
        /// </summary>
        public bool PriorityFixed { get; set; }

        /// <summary>
        /// Префикс подсекции (заголовка)
        /// </summary>
        protected override string GetSubSectionPrefix()
        {
            return subSectionPrefix;
        }
    }
}
