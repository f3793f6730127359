/*
 * Sends one syslog message through a SyslogSender's transport with an RFC 5424 serializer. An
 * instance fixes message, sender and format at construction, while the static Send does the same
 * as a one-shot call. Any format other than RFC5424 throws NotSupportedException before anything
 * is sent.
 */
using System;
using obveza.Logs.SysLog.Serialization;

namespace obveza.Logs.SysLog
{
    public class Syslog
    {
        #region Fields

        private readonly SyslogMessage _message;

        private readonly ISyslogMessageSerializer _serializer;

        private readonly SyslogSender _sender;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="parMessage">Текст сообщения.</param>
        /// <param name="parType">Тип протокола.</param>
        public Syslog(
            SyslogMessage parMessage,
            SyslogSender parSender,
            SysLogSettingsType parType = SysLogSettingsType.RFC5424)
        {
            _message = parMessage;
            _sender = parSender;

            // The format is checked here, so an unsupported type fails at construction rather than
            // on Send.
            switch (parType)
            {
                case SysLogSettingsType.RFC5424:
                    _serializer = new SyslogRfc5424MessageSerializer();
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Отправка сообщения на syslog-сервер.
        /// </summary>
        public void Send()
        {
            // Each call sends the same stored message again. The sender is not disposed here, so
            // the caller keeps ownership of its connection.
            _sender.Transport.Send(_message, _serializer);
        }

        /// <summary>
        /// Отправка сообщения на syslog-сервер.
        /// </summary>
        /// <param name="parMessage">Текст сообщения.</param>
        /// <param name="parType">Тип протокола.</param>
        public static void Send(
            SyslogMessage parMessage,
            SyslogSender parSender,
            SysLogSettingsType parType = SysLogSettingsType.RFC5424)
        {
            // A new serializer is built for each static call.
            ISyslogMessageSerializer messageSerializer = null;

            switch (parType)
            {
                case SysLogSettingsType.RFC5424:
                    messageSerializer = new SyslogRfc5424MessageSerializer();
                    break;

                default:
                    throw new NotSupportedException();
            }

            parSender.Transport.Send(parMessage, messageSerializer);
        }

        #endregion Constructors
    }
}
