using obveza.Logs;
using obveza.Transport;
using beltatra.Common.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    public enum RegistrarStatus
    {
        /// <summary>
        /// Zero means success; the members after it take consecutive values 1 to 6 in declaration
        /// order, so inserting a member renumbers every later one.
        /// </summary>
        E_SUCCESS = 0,
        E_EXTERNAL,
        E_WRONG_DIR,
        E_QUEUE_EMPTY,
        E_FILE_NOT_EXISTS,
        E_EMPTY_DELEGAT,
        E_HOST_UNAVAILABLE,

        /// <summary>
        /// Other spellings used by the gates' start(); callers do not tell them apart.
        /// </summary>
        ST_OK = E_SUCCESS,
        REGISTRAR_OK = E_SUCCESS,
        OK = E_SUCCESS,
        Started = E_SUCCESS,
        Idle = E_SUCCESS,
        None = E_SUCCESS,
        NOT_USED = E_SUCCESS,
        rsStartError = E_EXTERNAL
    };

    /// <summary>
    /// Интерфейс регистратора входящих сообщений
    /// </summary>
    public interface IMessageRegistrar
    {
        /// <summary>
        /// Returns a status code rather than throwing; ErrorText and ErrorCode describe the last
        /// failure.
        /// </summary>
        RegistrarStatus Start(string folderPath);
        void Done();

        string ErrorText { get; }
        RegistrarStatus ErrorCode { get; }

        /// <summary>
        /// Удаление файла из очереди
        /// </summary>
        /// <param name="sourceMessage"></param>
        /// <param name="gateName"></param>
        void Remove(ASourceGateMessage sourceMessage, string gateName);

        /// <summary>Установка интервала обновления регистратора</summary>
        /// <param name="seconds">Интервал в секундах</param>
        void SetUpdateInterval(int seconds);

    }
}
