namespace obveza.Tools
{
    /// <summary>
    /// Продьюсер для создания экземпляров окна сообщений, используя конкретную реализацию интерфейса.
    /// </summary>
    public interface IAlertProducer
    {
        /// <summary>
        /// Создать окно сообщений.
        /// </summary>
        /// <returns>Экземпляр окна сообщений.</returns>
        IAlert CreateAlert();
    }
}
