namespace syvelio.Ufebs {
    /// <summary>
    /// Интерфейс клиента сервисного офиса для электронных документов
    /// </summary>
    public interface IServiceOfficeClientEd {

        /// <summary>
        /// Свойство хранит BIC-код отправителя
        /// </summary>
        string SenderSWIFTBIC { get; }
    }
}
