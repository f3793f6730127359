/*
 * Sends AOutcomingMessage payloads to an AMQP queue over a sender link that is created on first
 * use and recreated after it closes. Write and WriteAsync run Init, build a message and send it.
 * The message carries the data as a binary body, the filename as an application property and the
 * durable flag from the constructor. On success they return a processed result with the item's id.
 * Any failure is wrapped in ObvezaException. Close and CloseAsync close the link before calling
 * the base.
 */
using System;
using System.Threading.Tasks;
using obveza.Crypto;
using obveza.Logs;
using obveza.Tools;
using obveza.Transport.Properties;
using Amqp;
using Amqp.Framing;
using Message = Amqp.Message;

namespace obveza.Transport.Amqp
{
    public sealed class AmqpWriter : AmqpBase, IAmqpWriter
    {
        private const string SENDER_CLOSED = "sender closed";
        private const string SENDER_INITIALIZED = "sender initialized";
        /// <summary>
        /// Null until the first Init; after a close it stays in place and is then replaced by
        /// InitSender.
        /// </summary>
        private ISenderLink _sender;
        /// <summary>
        /// Copied into Header.Durable of every message CreateMessage builds.
        /// </summary>
        private readonly bool _isDurableEnabled;
        private readonly object _initWriterLocker = new object();

        /// <summary>
        /// The link name is sender-link- plus a new Guid in N format, so each writer has its own.
        /// </summary>
        public AmqpWriter(
           Uri uri,
           GetPropertyWrapper userNameGetter,
           GetPropertyWrapper passwordGetter,
           IConnectionFactory connectionFactory,
           bool isDurableEnabled)
            : base(
                uri,
                userNameGetter,
                passwordGetter,
                connectionFactory,
                string.Format("sender-link-{0:N}", Guid.NewGuid()))
        {
            _isDurableEnabled = isDurableEnabled;
        }

        public ASendResult Write(AOutcomingMessage item)
        {
            try
            {
                Init();
                using (var message = CreateMessage(item))
                {
                    _sender.Send(message);
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpWriter.WriteAsync",
                        FILE_SEND, _linkName, _queueName, item.Filename, item.Id);
                }
                // A result exists only when Send returned without throwing; the message was
                // already disposed by then.
                return new AmqpSendResult
                {
                    Processed = true,
                    Id = item.Id
                };
            }
            catch (Exception exc)
            {
                // Failures from Init, building the message or sending all surface as the same
                // ObvezaException wrapping the cause.
                throw new ObvezaException(Resources.AmqpConnectionFailed, exc);
            }
        }

        public async Task<ASendResult> WriteAsync(AOutcomingMessage item)
        {
            try
            {
                await InitAsync();
                using (var message = CreateMessage(item))
                {
                    await _sender.SendAsync(message);
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpWriter.WriteAsync",
                        FILE_SEND, _linkName, _queueName, item.Filename, item.Id);
                }
                return new AmqpSendResult
                {
                    Processed = true,
                    Id = item.Id
                };
            }
            catch (Exception exc)
            {
                throw new ObvezaException(Resources.AmqpConnectionFailed, exc);
            }
        }

        public override void Close()
        {
            // The link lives on the base's _session, so it closes first; InitSender later replaces
            // it because IsClosed is then true.
            _sender?.Close();
            base.Close();
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpWriter.Close", LINKNAME_QUEUENAME, _linkName, _queueName, SENDER_CLOSED);
        }

        public override async Task CloseAsync()
        {
            if (_sender != null)
            {
                await _sender.CloseAsync();
            }
            await base.CloseAsync();
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpWriter.Close", LINKNAME_QUEUENAME, _linkName, _queueName, SENDER_CLOSED);
        }

        protected override void Init()
        {
            // Base first, since InitSender needs _session.
            base.Init();
            InitSender();
        }

        protected override async Task InitAsync()
        {
            await base.InitAsync();
            InitSender();
        }

        private void InitSender()
        {
            // Unlocked check for an open link, repeated inside the lock so concurrent callers
            // create only one link.
            if ((_sender != null) && !_sender.IsClosed)
            {
			    return;
            }
            lock (_initWriterLocker)
            {
                var isSenderExists = _sender != null;
                if (isSenderExists && !_sender.IsClosed)
                {
                    return;
                }
                if (isSenderExists)
                {
                    // The old closed link loses its handler before the field is replaced.
                    _sender.Closed -= OnSenderClosed;
                }
			    _sender = _session.CreateSender(_linkName, _queueName);
                _sender.Closed += OnSenderClosed;
                ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpWriter.InitSender",
                    LINKNAME_QUEUENAME, _linkName, _queueName, SENDER_INITIALIZED);
            }
        }

        private Message CreateMessage(AOutcomingMessage item)
        {
            // The body goes into a Data section as binary, which AmqpReader reads back as a byte
            // array.
            var message = new Message
            {
                BodySection = new Data {Binary = item.Data},
                ApplicationProperties = new ApplicationProperties()
            };
            // The filename is stored under the property name AmqpReader looks up; the map is new,
            // so Add meets no duplicate key.
            message.ApplicationProperties.Map.Add(AMQP_FILENAME_PROPERTY_NAME, item.Filename);
            // Durable asks the broker to keep the message across its restarts when the constructor
            // flag is true.
            message.Header = new Header {Durable = _isDurableEnabled};
            return message;
        }

        /// <summary>
        /// Logs the error, if any, and then the close.
        /// </summary>
        private void OnSenderClosed(IAmqpObject sender, global::Amqp.Framing.Error error)
        {
            if (error != null)
            {
                ObvezaLog.Print(LogMsgTypes.Exception, "AmqpWriter.OnSenderClosed", error.ToString());
            }
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpWriter.OnSenderClosed", LINKNAME_QUEUENAME, _linkName, _queueName, SENDER_CLOSED);
        }
    }
}
