using System;

namespace obveza.Transport
{
    /// <summary>
    /// Класс - результат транспортной операции
    /// </summary>
    public class SvkSendResult : ASendResult
    {
        /// <summary>
        /// Количество отправленных байтов
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// время передачи/приема запроса/ответа
        /// </summary>
        public TimeSpan TimeOfOperation { get; set; }

        /// <summary>
        /// получить статистику
        /// </summary>
        public override string getStatistics()
        {
            // The text combines size in bytes, duration and speed from calcSpeed.
            return string.Format("Размер {0}. Время {1}. Скорость {2}.", Length, TimeOfOperation, calcSpeed());
        }

        /// <summary>
        /// вычисление скорости передачи
        /// </summary>
        protected string calcSpeed()
        {
            // A zero duration would divide by zero, so "?" is shown instead. For 2048 bytes over 2
            // seconds the speed is 1.000 KB/s.
            if (TimeOfOperation.TotalSeconds != 0)
                return string.Format("{0:F3} КБ/с", (Length / 1024.0) / TimeOfOperation.TotalSeconds);
            else
                return "?";
        }
    }

    public abstract class ASendResult
    {
        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Результат отправки сообщения
        /// </summary>
        public bool Processed { get; set; }

        /// <summary>
        /// Текст сообщения с ошибкой
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// получить статистику
        /// </summary>
        public virtual string getStatistics()
        {
            // The base class returns null, meaning there are no statistics; only SvkSendResult
            // overrides this.
            return null;
        }

        /// <summary>
        /// реализация параметра ID для лога
        /// </summary>
        public virtual string getIdLogString()
        {
            // When Id is null this returns an empty string, so it can be appended to a log line
            // unconditionally.
            return (Id != null ? " ID = <" + Id + ">" : "");
        }
    }

    /// <summary>
    /// Класс - результат работы с файлом
    /// </summary>
    public class FileSendResult : ASendResult { }

    /// <summary>
    /// Класс - результат работы с клиентом МQ
    /// </summary>
    public class ClientMqSendResult : ASendResult { }

    /// <summary>
    /// класс - результат работы с сообщением AMQP
    /// </summary>
    public class AmqpSendResult : ASendResult { }
}
