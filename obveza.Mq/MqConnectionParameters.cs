using System.Security;

namespace obveza.Mq
{
    /// <summary>
    /// Параметры подключения к очередям MQ.
    /// </summary>
    public class MqConnectionParameters
    {
        /// <summary>
        /// Имя подключения в формате "Хост(Порт)".
        /// </summary>
        public string ConnectionName
        {
            // Built on each read from the current Host and Port, so it always matches them; for
            // example host "mq01" and port 1414 give "mq01(1414)". A null Host yields "(1414)".
            get { return string.Format("{0}({1})", Host, Port); }
        }

        /// <summary>
        /// Адрес хоста.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Порт хоста.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Название канала.
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// Менеджер очередей.
        /// </summary>
        public string QueueManager { get; set; }

        /// <summary>
        /// Менеджер очередей для сообщений-подтверждений.
        /// </summary>
        public string ReplyQueueManager { get; set; }

        /// <summary>
        /// Очередь входящих сообщений.
        /// </summary>
        public string InputQueue { get; set; }

        /// <summary>
        /// Очередь исходящих сообщений.
        /// </summary>
        public string OutputQueue { get; set; }

        /// <summary>
        /// Очередь для приема ответов на исходящие сообщения.
        /// </summary>
        public string ReplyQueue { get; set; }

        /// <summary>
        /// Login для авторизации на Queue-Manager
        /// </summary>
        public SecureString Login { get; private set; }

        /// <summary>
        /// Password для авторизации на Queue-Manager
        /// </summary>
        public SecureString Password { get; private set; }

        /// <summary>
        /// Тип входящего сообщения в MQ
        /// </summary>
        public int ReportType { get; set; }

        /// <summary>
        /// Тип подключения
        /// </summary>
        public MqConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Флаг для авторизации одключения по Login/Password
        /// </summary>
        public bool IsAuthenticationEnabled { get; private set; }

        /// <summary>
        /// Включает аутентификацию для соединения по логину и паролю.
        /// </summary>
        /// <param name="login">Логин.</param>
        /// <param name="password">Пароль.</param>
        public void EnableAuthentication(SecureString login, SecureString password)
        {
            // Login and Password are settable only here, so authentication is never enabled
            // without both being passed in together. There is no way back: once called, the flag
            // stays true for this instance.
            IsAuthenticationEnabled = true;
            Login = login;
            // The SecureString instances are stored as given, so the caller must not dispose them
            // while this object is still used to connect.
            Password = password;
        }
    }
}
