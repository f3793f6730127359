namespace beltatra.Gate.SAX
{
    using System.Collections.Generic;

    /// <summary>
    /// Адреса получателей ED660:
    /// - код зарегистрированного участника; или
    /// - код обособленного процфцетра УОД
    /// </summary>
    public class IsolatedMessageAddresses
    {
        /// <summary>
        /// Recipients exposes this list directly, so later AddRecipient calls show up in it.
        /// </summary>
        private readonly List<string> _recipients;

        /// <summary>
        /// Признак того, что у сообщения есть адреса зарегистрированных участников
        /// </summary>
        public bool IsAddressedToParticipant { get; set; }

        /// <summary>
        /// Признак того, что у сообщения есть адреса обособленных подразделений УФЭБС (ЕСЖ-Е).
        /// </summary>
        public bool IsAddressedToIsolated { get; set; }

        /// <summary>
        /// Адресное множество получателей документа (аналогично тегу ED660/RecipientData/IsoCode/isoCode.8)
        /// </summary>
        public IReadOnlyList<string> Recipients => _recipients;

        /// <summary>
        /// Создание объекта и инициализация
        /// </summary>
        /// <param name="recipientsInitialQuantity">Исходное количество получателей</param>
        public IsolatedMessageAddresses(int recipientsInitialQuantity)
        {
            // The initial quantity is only the list capacity; the list starts empty.
            _recipients = new List<string>(recipientsInitialQuantity);
        }

        /// <summary>
        /// Добавление адреса получателя
        /// </summary>
        /// <param name="recipientAddress">Адрес получателя документа (значение из ED660/RecipientData/IsoCode/isoCode.8)</param>
        public void AddRecipient(string recipientAddress)
        {
            // Duplicates and null are added as given.
            _recipients.Add(recipientAddress);
        }
    }
}
