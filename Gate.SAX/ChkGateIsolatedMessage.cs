namespace beltatra.Gate.SAX
{
    using System.Collections.Generic;
    using obveza.Ufebs.Enums;

    /// <summary>
    /// Сообщение для шлюза исходящих сообщений
    /// </summary>
    /// <seealso cref="beltatra.Gate.SAX.ChkGateDecodedMessage" />
    public class ChkGateIsolatedMessage : ChkGateDecodedMessage
    {
        /// <summary>
        /// Значение в ED660::RecipientData::IsoCode
        /// </summary>
        public IReadOnlyList<string> Recipients { get; }

        /// <summary>
        /// Создание и инициализация объекта <see cref="ChkGateIsolatedMessage"/>
        /// </summary>
        /// <param name="encodedMessage"></param>
        /// <param name="recipients"></param>
        public ChkGateIsolatedMessage(ChkGateEncodedMessage encodedMessage, IReadOnlyList<string> recipients)
            : base(encodedMessage, DocTypes.ED660)
        {
            // The list is kept as given, not copied.
            Recipients = recipients;
        }
    }
}
