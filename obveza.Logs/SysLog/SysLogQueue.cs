using System;
using System.Threading;
using obveza.Logs.SysLog.Serialization;
using obveza.Logs.SysLog.Transport;
using obveza.Logs.Threading;

namespace obveza.Logs.SysLog
{
    /// <summary>
    /// Класс для работы журналом с для отправки записей на Syslog.
    /// </summary>
    public class SysLogQueue : AProcessingQueue<LogRecord>
    {
        #region Constants

        /// <summary>
        /// Количество попыток отправки сообщения.
        /// </summary>
        private readonly int ATTEMPTS_COUNT = 10;

        /// <summary>
        /// Таймаут между попытками отправки.
        /// </summary>
        private readonly int TIMEOUT = 60000;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Транспорт.
        /// </summary>
        private readonly ISyslogMessageSender _transport;

        /// <summary>
        /// Сериализатор.
        /// </summary>
        private readonly ISyslogMessageSerializer _serializer;

        /// <summary>
        /// Тип записей в журнале.
        /// </summary>
        private readonly Facility _level;

        /// <summary>
        /// Делегат для отправки сообщения.
        /// </summary>
        private readonly _processDelegate _process;

        /// <summary>
        /// Used as APP-NAME for every record from this queue.
        /// </summary>
        private readonly string Source;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="parSettings">Параметры Syslog.</param>
        public SysLogQueue(SysLogSettings parSettings, string source):base(
			"AProcessingQueue<T>")
        {
            // The transport is created here, so a TCP connect failure throws from this
            // constructor.
            Source = source;
            switch (parSettings.Transport)
            {
                case SysLogTransport.TCP:
                    // SyslogTcpSender defaults to octet-counting framing, and none is set here.
                    _transport = new SyslogTcpSender(parSettings.Host, parSettings.Port);
                    _process = _tcpProcess;
                    break;

                case SysLogTransport.UDP:
                    _transport = new SyslogUdpSender(parSettings.Host, parSettings.Port);
                    _process = _udpProcess;
                    break;

                default:
                    throw new SyslogException("Unknown transport");
            }

            _serializer = new SyslogRfc5424MessageSerializer();
            // Level is a Facility shared by all records. Severity comes from each record's type.
            _level = parSettings.Level;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Метод для обработки сообщения.
        /// </summary>
        /// <param name="parObject">Сообщение.</param>
        protected override void _queueProcess(LogRecord parObject)
        {
            // The delegate was chosen once, by transport, in the constructor.
            _process(parObject);
        }

        /// <summary>
        /// Метод для отправки сообщения, используюшего TCP.
        /// </summary>
        /// <param name="parRecord">Запись для отправки.</param>
        private void _tcpProcess(LogRecord parRecord)
        {
            // Up to ATTEMPTS_COUNT tries with TIMEOUT after each failure. With 10 and 60000 ms a
            // record can hold the worker for 10 minutes. The message is rebuilt on every try, so
            // its time and address are taken again.
            for (var i = 0; i < ATTEMPTS_COUNT; ++i)
            {
                try
                {
                    _transport.Send(_recordToSyslogMsg(parRecord), _serializer);
                    return;
                }
                catch (Exception)
                {
                    // The exception is discarded; only the attempt count limits retries.
                    Thread.Sleep(TIMEOUT);
                }
            }

            // Удаляем события очереди - сообщения
            Clean();
        }

        /// <summary>
        /// Метод для отправки сообщения, используюшего UDP.
        /// </summary>
        /// <param name="parRecord">Запись для отправки.</param>
        private void _udpProcess(LogRecord parRecord)
        {
            // UDP gets one attempt, and a failure leaves this method.
            _transport.Send(_recordToSyslogMsg(parRecord), _serializer);
        }

        /// <summary>
        /// Метод для конвертации записи журнала в сообщение Syslog.
        /// </summary>
        /// <param name="parRecord">Запись.</param>
        private SyslogMessage _recordToSyslogMsg(LogRecord parRecord)
        {
            // The text reads "<Prog>: Text". Prog "Editor" with Text "saved" gives "<Editor>:
            // saved".
            return new SyslogMessage(new SyslogMessage.SyslogMessageData(parRecord, _level, Source,
	                    $"<{parRecord.Prog}>: {parRecord.Text}"));
        }

	    #endregion Methods

        #region Delegates

        /// <summary>
        /// Описание делегата для отсылки сообщения.
        /// </summary>
        private delegate void _processDelegate(LogRecord parRecord);

        #endregion Delegates

        #region Methods

        /// <summary>
        /// Same mapping as SyslogMessageData.levelToSeverity. Both must change together.
        /// </summary>
        public static Severity levelToSeverity(LogMsgTypes parType)
        {
            switch (parType)
            {
                case LogMsgTypes.Error:
                    return Severity.Error;

                case LogMsgTypes.Warning:
                    return Severity.Warning;

                case LogMsgTypes.Info:
                    return Severity.Informational;

                case LogMsgTypes.Trace:
                    return Severity.Debug;

                default:
                    return Severity.Alert;
            }
        }

        #endregion Methods
    }
}
