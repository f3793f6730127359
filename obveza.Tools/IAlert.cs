using System;

namespace obveza.Tools
{
    /// <summary>
    /// Интерфейс окна вывода сообщений.
    /// </summary>
    public interface IAlert : IDisposable
    {
        /// <summary> Уничтожен ли объект.</summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Добавить строку сообщения в конец.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        void AddMessageText(string text);

        /// <summary>
        /// Отобразить окно на экране.
        /// </summary>
        /// <param name="caption">Заголок окна.</param>
        /// <param name="messageText">Текст сообщения.</param>
        void ShowWindow(string caption, string messageText);

        /// <summary>
        /// Скрыть окно.
        /// </summary>
        void HideWindow();
    }
}
