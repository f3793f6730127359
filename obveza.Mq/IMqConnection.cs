using System;
using System.Collections.Generic;

namespace obveza.Mq
{
    /// <summary>
    /// Disposable; makeConnection disposes an instance once Connected reports false and creates a
    /// new one.
    /// </summary>
    public interface IMqConnection : IDisposable
    {
        /// <summary>
        /// Получает подключены ли мы к серверу.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// Проверяет подключение к серверу.
        /// </summary>
        void check();

        /// <summary>
        /// Получает сообщение из входящих на ручку ответа IO.
        /// </summary>
        List<MqMessageHeader> getMessages();

        /// <summary>
        /// Получает очередное сообщение из входящих на ручку ответа IO.
        /// </summary>
        MqMessage getFirstMessage();

        /// <summary>
        /// Получает сообщение по его id из входящих на ручку ответа IO.
        /// </summary>
        MqMessage getMessage(MqMessageHeader header);

        /// <summary>
        /// Положить сообщение в выходную очередь.
        /// </summary>
        /// <param name="format">Формат сообщения.</param>
        /// <param name="data">Бинарные данные сообщения.</param>
        /// <returns>Возвращает уникальный идентификатор сообщения.</returns>
        string putMessage(string format, byte[] data);

        /// <summary>
        /// Удаляет сообщение из очереди ответов на исходящие сообщения(Input-очереди).
        /// </summary>
        /// <param name="header">Заголовок сообщения.</param>
        void deleteMessage(MqMessageHeader header);

        /// <summary>
        /// Закрывает подключение к MQ-Серверу.
        /// </summary>
        void close();
    }
}
