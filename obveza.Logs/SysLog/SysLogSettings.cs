namespace obveza.Logs.SysLog
{
    /// <summary>
    /// Параметры Syslog.
    /// </summary>
    public class SysLogSettings
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="parHost">Хост.</param>
        /// <param name="parPort">Порт.</param>
        /// <param name="parTransport">Транспорт.</param>
        public SysLogSettings(string parHost, int parPort, SysLogTransport parTransport, Facility parLevel)
        {
            // Values are stored as given, with no checks.
            Host = parHost;
            Port = parPort;
            // SysLogTransport is a different type from the SysLogSettingsTransport that
            // SyslogSender takes.
            Transport = parTransport;
            // Level holds a Facility, not a severity.
            Level = parLevel;
        }

        /// <summary>
        /// Хост Syslog.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Порт Syslog.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Транспорт Syslog.
        /// </summary>
        public SysLogTransport Transport { get; set; }

        /// <summary>
        /// Тип записи в Журнале.
        /// </summary>
        public Facility Level { get; set; }
    }
}
