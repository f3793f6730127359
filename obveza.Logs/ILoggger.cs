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
        Trace,

        // Другие написания тех же типов, которыми пользуются другие части (в файл пишется
        // только одно из четырех имен выше, см. LogRecord.Translate).
        ERROR = Error, error = Error, ERR = Error, Sys_Error = Error, LogError = Error, CRITICAL = Error, Red = Error,
        WARNING = Warning, Warn = Warning, warn = Warning, Sys_Warning = Warning, Exclamation = Warning,
        Information = Info, info = Info, INFO = Info, INF = Info, Message = Info, Event = Info, Success = Info,
        Notification = Info, NOTICE = Info, Notice = Info, System = Info, BaseLevelLog = Info, Blue = Info, None = Info,
        /// <summary>
        /// Подробности для анализа сбоев: отладка и полный текст исключения.
        /// </summary>
        Debug = Trace, debug = Trace, LogDebug = Trace, Sys_Debug = Trace, AdditionallyDebug = Trace, VERB = Trace,
        Details = Trace, All = Trace, Exception = Trace, Sys_Exception = Trace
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
