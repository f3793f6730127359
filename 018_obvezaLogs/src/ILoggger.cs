namespace obveza.Logs
{
    /// <summary>
    /// Стандарт записей лога good_log
    /// </summary>
    public enum LogMsgTypes
    {
        /// <summary>
        /// Сообщение о неустранимой ошибке, требующей оповещения.
        /// Пример: физическое отключение порта переключения сигнализации.
        /// </summary>
        Error,
        /// <summary>
        /// Сообщение о возможной ошибке которая не привела к остановке задачи
        /// Пример: можно читать, но записать не удалось
        /// </summary>
        Warning,
        /// <summary>
        /// Сообщение информирующиее о событии в программе, лог работы готового ПО
        /// </summary>
        Info,
        /// <summary>
        /// Сообщение трассировочного лога для анализа сбоев
        /// </summary>
        Trace
    }

    /// <summary>
    /// LogEvent does not implement this interface. It takes a LogRecord, which also carries a user,
    /// and uses the record's Prog as the action.
    /// </summary>
    public interface ILoggger
    {
        /// <summary>
        /// Добавляет сообщение в лог
        /// </summary>
        /// <param name="type">тип сообщения</param>
        /// <param name="strAction">имя модуля X@Y, где X - класс, Y-операция в которой произошела запись</param>
        /// <param name="strText">текст сообщения</param>
        void Print(LogMsgTypes type, string strAction, string strText, string fileName);
    }
}
