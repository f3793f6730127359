namespace obveza.Tools
{
    /// <summary>
    /// Регистратор рабочего места.
    /// </summary>
    public interface ISingleApplicationRegistrator
    {
        #region Методы

        /// <summary>
        /// Выполнить регистрацию рабочего места в системе.
        /// </summary>
        /// <param name="productName">Наименование программы.</param>
        /// <returns>Было ли выполнено подключение.</returns>
        bool TryToRegister(string productName);

        /// <summary>
        /// Отменить регистрацию.
        /// </summary>
        void Unregister();

        #endregion Методы
    }
}
