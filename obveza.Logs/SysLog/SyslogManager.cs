/*
 * Queue worker that delivers syslog messages through a shared SyslogSender with a fixed serializer
 * and retries failed sends. Each failure is logged as a warning with the attempt count and as a
 * trace with the error text. A pause and a transport reconnect follow before the next attempt.
 */
using System;
using System.Threading;
using obveza.Logs.Properties;
using obveza.Logs.SysLog.Serialization;
using obveza.Logs.Threading;

namespace obveza.Logs.SysLog
{

    public class SyslogManager : AProcessingQueue<SyslogMessage>
    {

        #region Fields

        private const int THREAD_DELAY = 3000;

        private readonly ISyslogMessageSerializer _serializer;

        private readonly SyslogSender _sender;

        private readonly int _attempts;

        #endregion Fields

        #region Constructors

        public SyslogManager(
            SyslogSender parSender,
            ISyslogMessageSerializer parSerializer,
            int parAttempts = 10)
            : base("AProcessingQueue<T>")
        {
            _sender = parSender;
            _serializer = parSerializer;
            _attempts = parAttempts;
        }

        #endregion Constructors

        #region Methods

        protected override void _queueProcess(SyslogMessage parObject)
        {
            // Counts down from _attempts. With 10 attempts, i runs from 9 to 0 inside the body, so
            // the logged attempt number _attempts - i goes from 1 to 10. With zero attempts
            // nothing is sent.
            for (var i = _attempts; i-- != 0;)
            {
                try
                {
                    _sender.Transport.Send(parObject, _serializer);
                    return;
                }
                catch (Exception e)
                {
                    // Если не получилось отправить сообщение
                    ObvezaLog.PrintArgs(LogMsgTypes.Warning,
                        Resources.sysLogMessSendCaption,
                        Resources.sysLogMessSendErrorText, _attempts - i, _attempts);

                    ObvezaLog.PrintArgs(LogMsgTypes.Trace,
                        Resources.sysLogMessSendCaption,
                        Resources.sysLogMessSendErrorTraceText, e.Message);

                    // waiting to resend
                    Thread.Sleep(THREAD_DELAY);

                    // A failed reconnect is only logged and the loop goes on. For TCP, Disconnect
                    // has already nulled the stream, so the next Send throws IOException into the
                    // outer catch until the attempts run out.
                    try
                    {
                        _sender.Transport.Reconnect();
                    }
                    catch (Exception createClientException)
                    {
                        ObvezaLog.Print(
                            LogMsgTypes.Warning,
                            Resources.sysLogMessSendCaption, createClientException.Message);
                    }
                }
            }

            // Удаляем события очереди - сообщения
            Clean();
        }


	    #endregion Methods
    }
}
